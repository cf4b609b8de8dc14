/*
 * Inspects a GameObject looked up by name in the scene and passes selected details of it to the
 * PrintVariable overloads, each labelled with a name string. Execute chooses which helpers run
 * from the second parsed argument. "basic" runs PrintTransform, PrintRectTransform and
 * PrintComponents; "image" runs PrintImageComponent; "cnames" runs PrintChildNames; and "all" runs
 * every helper. With no second argument only the basic group runs, and an unrecognised word runs
 * none of them.
 */
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Core;

namespace LanvaTia.Console
{
    /// <summary>
    /// A command that inspects the components of a GameObject found by name.
    /// </summary>
    [Category("System")]
    [Alias("Obj")]
    [Hide]
    class ObjCommand : DebugConsoleCommand
    {

        public string objectName;

        public ObjCommand()
        {
        }

        public void PrintVariable(string name, object val)
        {
        }

        public void PrintVariable(string name, int val)
        {
        }

        public void PrintVariable(string name, Vector2 val)
        {
        }

        public void PrintVariable(string name, Vector3 val)
        {
        }

        public void PrintVariable(string name, Rect val)
        {
        }

        public void PrintTransform(Transform trans)
        {
            if (trans.parent != null)
            {
            }

            PrintVariable("trans.childCount", trans.childCount);
            PrintVariable("trans.localPosition", trans.localPosition);
            PrintVariable("trans.localScale", trans.localScale);
            PrintVariable("trans.position", trans.position);
        }

        public void PrintRectTransform(RectTransform trans)
        {
            // Objects with a plain Transform arrive here as null, because the as cast in Execute
            // yields null instead of throwing, so they skip the rect details.
            if (trans == null)
            {
                return;
            }

            PrintVariable("trans.anchoredPosition", trans.anchoredPosition);
            PrintVariable("trans.anchoredPosition3D", trans.anchoredPosition3D);
            PrintVariable("trans.anchorMax", trans.anchorMax);
            PrintVariable("trans.anchorMin", trans.anchorMin);
            PrintVariable("trans.offsetMax", trans.offsetMax);
            PrintVariable("trans.offsetMin", trans.offsetMin);
            PrintVariable("trans.pivot", trans.pivot);
            PrintVariable("trans.rect", trans.rect);
            PrintVariable("trans.sizeDelta", trans.sizeDelta);
        }

        public void PrintComponents(GameObject gameObject)
        {
            var components = gameObject.GetComponents<Component>();
            foreach (var component in components)
            {
                if (component.GetType() == typeof(AudioSource))
                {
                }
            }
        }

        public void PrintImageComponent(GameObject gameObject)
        {
            var image = gameObject.GetComponent<Image>() as Image;
            if (image == null)
            {
                return;
            }

            // Image.Type is an enum with no implicit conversion to int, so this call binds to the
            // object overload.
            PrintVariable("ImageType", image.type);
        }

        public void PrintChildNames(GameObject gameObject)
        {
            var trans = gameObject.transform;
            for (var childIdx = 0; childIdx < trans.childCount; childIdx++)
            {
                var childTrans = trans.GetChild(childIdx);
                // Labels read child[0], child[1] and so on in child order; the name string goes to
                // the object overload.
                PrintVariable("child[" + childIdx + "]", childTrans.gameObject.name);
            }
        }

        public override string[] ParseArgs(string argsStr)
        {
            // Splits on single spaces and drops empty pieces, so "Canvas  all" with two spaces
            // still yields exactly ["Canvas", "all"]. A name containing spaces is split into
            // several pieces.
            return argsStr.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        public override void Execute(string[] args)
        {
            // The lookup uses the objectName field, not args, and GameObject.Find only finds
            // active objects; when nothing matches, the command does nothing.
            var gameObject = GameObject.Find(objectName);
            if (gameObject == null)
            {
                return;
            }

            var trans = gameObject.transform;
            var rectTrans = gameObject.transform as RectTransform;

            // A second word selects the mode; for "Canvas image" only isImageFlag ends up true.
            var haveArgSuffix = args.Length > 1;
            
            var isImageFlag = false;
            var arePrintingCNameFlag = false;
            var printBasicFlag = false;

            printBasicFlag = !haveArgSuffix;

            if (haveArgSuffix)
            {
                var isAll = (args[1] == "all");
                isImageFlag = (args[1] == "image" || isAll);
                arePrintingCNameFlag = (args[1] == "cnames" || isAll);
                // The comparisons are exact and case sensitive, so "All" or "IMAGE" sets no flag
                // and nothing runs.
                printBasicFlag = (args[1] == "basic" || isAll);
            }

            if (printBasicFlag)
            {
                PrintTransform(trans);
                PrintRectTransform(gameObject.transform as RectTransform);
                PrintComponents(gameObject);
            }

            if (isImageFlag)
            {
                PrintImageComponent(gameObject);
            }

            if (arePrintingCNameFlag)
            {
                PrintChildNames(gameObject);
            }
        }

        /// <summary>
        /// Returns help info for displaying command help in the console (type help in console).
        /// </summary>
        /// <example>
        /// Obj 
        /// </example>
        public override string HelpInfo()
        {
            // The words listed for the second argument must stay in step with the literals
            // compared in Execute.
            return "Prints object component information of a specific GameObject. " +
                "\n1st Arg: Name of the object. " +
                "\n2nd Arg: all, image (for image component info), cnames (for names of all child objects) or basic (for transform and list of components).";
        }
    }
}
