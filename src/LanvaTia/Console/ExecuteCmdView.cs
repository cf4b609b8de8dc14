/*
 * Builds an editable parameter form for a console command type and runs that command. Setup
 * creates a fresh instance of the type held in the menu model, injects it when a container is
 * present, and turns each public non-constant int, float, string, bool or enum field into a model
 * whose value is loaded from PlayerPrefs. OnFieldChangedValue writes every model's value into the
 * instance, saves it under the same key and refreshes option lists from ValuesOf. OnClickExecute
 * applies those values and passes the instance to DebugConsole.CommandHandler. The other methods
 * use the instance that Setup creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace LanvaTia.Console
{
    public class ExecuteCmdView : MonoBehaviour
    {
        [Inject]
        DiContainer _dicontainer;

        [SerializeField]
        Text _txtName;

        [SerializeField]
        Text _txtHelp;

        [SerializeField]
        ListView _fieldsView;
        ObservedList<ItemModel> _fields = new ObservedList<ItemModel>();
        MenuItemModel _model;

        DebugConsoleCommand unfuddleCmd;

        public void Setup(MenuItemModel model)
        {
            _model = model;
            // The list view is bound only once, so later Setup calls reuse and refill the same
            // _fields list.
            if (!_fieldsView.HasObservedModel)
            {
                _fieldsView.Setup(_fields);
            }
            unfuddleCmd = Activator.CreateInstance(_model.command) as DebugConsoleCommand;
            if (_dicontainer != null)
            {
                _dicontainer.Inject(unfuddleCmd);
            }
            _txtHelp.text = unfuddleCmd.HelpInfo();
            _txtName.text = model.command.Name;
            // Iterating over a ToList copy lets items be removed without changing the collection
            // being enumerated.
            foreach (var item in _fields.ToList())
            {
                _fields.Remove(item);
            }
            foreach (var field in model.command.GetFields())
            {
                // Constants are skipped because their values cannot be set.
                if (field.IsLiteral || field.IsPrivate)
                    continue;
                var m = new FieldModel {fieldInfo = field};
                var key = GenKey(unfuddleCmd, field);
                m.OnChangedValue = OnFieldChangedValue;
                m.Values = unfuddleCmd.ValuesOf(field.Name);

                // When the command gives no option list, an enum field lists the names of its
                // declared values instead.
                if (m.Values == null || m.Values.Count == 0)
                {
                    if (m.IsEnum)
                    {
                        m.Values = Enum.GetValues(m.FieldType).OfType<object>().Select(x=>x.ToString()).ToList();
                    }
                }

                // A model for a field of any other type is built but never added, so that field
                // does not appear in the form.
                if (field.FieldType == typeof(int))
                {
                    m.value = PlayerPrefs.GetInt(key, 0);
                    _fields.Add(m);
                }
                else if (field.FieldType == typeof(float))
                {
                    m.value = PlayerPrefs.GetFloat(key, 0f);
                    _fields.Add(m);
                }
                else if (field.FieldType == typeof(string))
                {
                    m.value = PlayerPrefs.GetString(key, string.Empty);
                    _fields.Add(m);
                }
                else if (field.FieldType == typeof(bool))
                {
                    // Bools are stored as an int, where 1 means true and any other value means
                    // false.
                    m.value = PlayerPrefs.GetInt(key, 0) == 1;
                    _fields.Add(m);
                }
                else if (field.FieldType.IsEnum)
                {
                    // The default is the field's value on the fresh instance, as a name string, so
                    // an enum field that starts as Fast loads "Fast" when nothing is stored.
                    m.value = PlayerPrefs.GetString(key, field.GetValue(unfuddleCmd).ToString());
                    _fields.Add(m);
                }
            }
            // InitData runs after the models are built, but stored values reach the instance's
            // fields only when OnFieldChangedValue runs.
            unfuddleCmd.InitData();
        }

        public void Present(MenuItemModel model)
        {
            Setup(model);
            // A command with no editable fields runs at once, and the view is never shown.
            if (_fields.Count == 0)
            {
                OnClickExecute();
            }
            else
            {
                gameObject.SetActive(true);
            }
        }

        public void Dismiss()
        {
            gameObject.SetActive(false);
        }

        public void OnClickExecuteAndClose()
        {
            OnClickExecute();
            Dismiss();
        }

        public void OnClickExecute()
        {
            // Any exception while applying field values is ignored, so the command still runs with
            // whatever was assigned.
            try
            {
                OnFieldChangedValue(null);
            }
            catch (Exception)
            {
            }

            DebugConsole.CommandHandler(unfuddleCmd, "");
        }

        /// <summary>
        /// Every field is rewritten and saved whatever the argument is.
        /// </summary>
        public void OnFieldChangedValue(FieldModel model)
        {
            foreach (FieldModel m in _fields)
            {
                var values = unfuddleCmd.ValuesOf(m.Name);

                if (!m.IsEnum)
                {
                    // The option list is refreshed when either list exists and they differ, and a
                    // null on one side always counts as different.
                    if (values != null || m.Values != null)
                    {
                        if (!CompareValues(m.Values, values))
                        {
                            m.Values = values;
                            m.OnRefeshDropDow.Do();
                        }
                    }
                }

                if (m.IsEnum)
                {
                    // Enum values are kept as name strings and parsed back to the enum type before
                    // they are assigned.
                    m.fieldInfo.SetValue(unfuddleCmd, Enum.Parse(m.FieldType, m.value.ToString()));
                }
                else
                {
                    m.fieldInfo.SetValue(unfuddleCmd, m.value);
                }

                var key = GenKey(unfuddleCmd, m.fieldInfo);
                if (m.IsInt)
                {
                    PlayerPrefs.SetInt(key, m.Value<int>());
                }
                else if (m.IsFloat)
                {
                    PlayerPrefs.SetFloat(key, m.Value<float>());
                }
                else if (m.IsString)
                {
                    PlayerPrefs.SetString(key, m.Value<string>());
                }
                else if (m.IsBool)
                {
                    PlayerPrefs.SetInt(key, m.Value<bool>() ? 1 : 0);
                }
                else if (m.IsEnum)
                {
                    PlayerPrefs.SetString(key, m.value.ToString());
                }
            }
            _txtHelp.text = unfuddleCmd.HelpInfo();
        }

        /// <summary>
        /// For example, type LanvaTia.Console.Foo with field count gives the key
        /// "LanvaTia.Console.Foo_count".
        /// </summary>
        public string GenKey(DebugConsoleCommand command, FieldInfo field)
        {
            return string.Format("{0}_{1}", command.GetType().FullName, field.Name);
        }

        /// <summary>
        /// Compares the lists as sets, ignoring order and duplicates, so ["a","b","b"] equals
        /// ["b","a"]. A null list gives false.
        /// </summary>
        public bool CompareValues(List<string> vals1, List<string> vals2)
        {
            if (vals1 == null || vals2 == null)
            {
                return false;
            }
            var dis1 = vals1.Except(vals2).ToList();
            var dis2 = vals2.Except(vals1).ToList();
            return dis1.Count == 0 && dis2.Count == 0;
        }
    }
}
