/*
 * Builds one editable row of a reflection-based inspector. FieldModel holds a field's FieldInfo,
 * its current boxed value and an optional list of allowed values as strings. FieldView chooses the
 * editor once in Setup: a dropdown when Values is non-empty, a typed input for int, float or
 * string, a dropdown for enums, and a toggle otherwise. After any edit, OnChangedValue copies the
 * widget state back into value and calls the model's OnChangedValue callback, and Setup calls it
 * once so the callback also sees the starting value.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace LanvaTia.Console
{
    using UnityEngine;
    using UnityEngine.UI;

    public class FieldModel : ItemModel
    {
        /// <summary>
        /// Boxed current value; Value&lt;T&gt; unboxes it, so T must match the stored type exactly
        /// or the cast throws.
        /// </summary>
        public object value;
        public FieldInfo fieldInfo;
        public Action<FieldModel> OnChangedValue;
        /// <summary>
        /// Set by FieldView.Setup, so the model's owner can make the view reread the dropdown after
        /// Values changes.
        /// </summary>
        public Action OnRefeshDropDow;
        /// <summary>
        /// Allowed values as text; when non-empty they override the type-based editor and a
        /// dropdown is used.
        /// </summary>
        public List<string> Values;

        public Type FieldType { get { return fieldInfo.FieldType; } }
        public string Name { get { return fieldInfo.Name; } }

        public bool IsInt { get { return FieldType != null && FieldType == typeof(int); } }
        public bool IsFloat { get { return FieldType != null && FieldType == typeof(float); } }
        public bool IsString { get { return FieldType != null && FieldType == typeof(string); } }
        public bool IsBool { get { return FieldType != null && FieldType == typeof(bool); } }
        public bool IsEnum { get { return FieldType != null && FieldType.IsEnum; } }

        public T Value<T>() { return (T)value; }
    }

    public class FieldView : ItemView<FieldModel>
    {
        [SerializeField] private Text txtName;
        [SerializeField] private InputField ipValue;
        [SerializeField] private Toggle boolValue;
        [SerializeField] private Dropdown dropdowValue;
        
        public override void Setup(ItemModel model)
        {
            base.Setup(model);

            try
            {
                txtName.text = Model.Name;
                Model.OnRefeshDropDow = RefeshDropDow;
                // A non-empty Values list wins over the field type, so even an int field is shown
                // as a dropdown of its allowed values.
                if (Model.Values != null && Model.Values.Count > 0)
                {
                    SetupDropDow();
                }
                else if (Model.IsInt)
                {
                    ipValue.contentType = InputField.ContentType.IntegerNumber;
                    ipValue.text = Model.Value<int>().ToString();
                    ipValue.gameObject.SetActive(true);
                }
                else if (Model.IsFloat)
                {
                    ipValue.contentType = InputField.ContentType.DecimalNumber;
                    ipValue.text = Model.Value<float>().ToString();
                    ipValue.gameObject.SetActive(true);
                }
                else if (Model.IsString)
                {
                    ipValue.contentType = InputField.ContentType.Standard;
                    ipValue.text = Model.Value<string>();
                    ipValue.gameObject.SetActive(true);
                }
                else if (Model.IsEnum)
                {
                    dropdowValue.ClearOptions();
                    dropdowValue.AddOptions(Model.Values);
                    dropdowValue.gameObject.SetActive(true);
                }
                else
                {
                    // Every type not matched above falls through to the toggle and is read as a
                    // bool.
                    boolValue.isOn = Model.Value<bool>();
                    boolValue.gameObject.SetActive(true);
                }
                // Writes the widget's starting state back into the model and fires the change
                // callback once.
                OnChangedValue();
            }
            catch (Exception)
            {

            }
        }

        public void OnChangedValue()
        {
            if (Model.Values != null && Model.Values.Count > 0)
            {
                RefeshDropDow();
            }
            else
            {
                dropdowValue.gameObject.SetActive(false);
                if (Model.IsInt)
                {
                    int val = 0;
                    // Text that does not parse leaves the previous value in place instead of
                    // resetting it to 0.
                    if (int.TryParse(ipValue.text, out val)) { Model.value = val; }
                }
                else if (Model.IsFloat)
                {
                    float val = 0.0f;
                    if (float.TryParse(ipValue.text, out val)) { Model.value = val; }
                }
                else if (Model.IsString)
                {
                    Model.value = ipValue.text;
                }
                else if (Model.IsEnum)
                {
                    Model.value = Model.Values[dropdowValue.value];
                }
                else if (Model.IsBool)
                {
                    Model.value = boolValue.isOn;
                }
            }
            if (Model.OnChangedValue != null)
            {
                Model.OnChangedValue(Model);
            }


        }

        private void RefeshDropDow()
        {
            if (Model.Values != null && Model.Values.Count > 0)
            {
                if (Model.IsEnum)
                {
                    // An enum value is parsed from the selected name. For other types the selected
                    // text is converted to the field type, and an out-of-range selection falls
                    // back to the first entry. Example: Values "30","60" with index 1 on an int
                    // field gives 60.
                    if (dropdowValue.value >= 0 && dropdowValue.value < Model.Values.Count)
                        Model.value = Enum.Parse(Model.FieldType, Model.Values[dropdowValue.value]);
                }
                else
                {
                    if (dropdowValue.value >= 0 && dropdowValue.value < Model.Values.Count) Model.value = Convert.ChangeType(Model.Values[dropdowValue.value], Model.FieldType);
                    else if (Model.Values.Count > 0) Model.value = Convert.ChangeType(Model.Values[0], Model.FieldType);
                }

                // Rebuilding the options reselects the entry matching the current value.
                SetupDropDow();
            }
        }

        private void SetupDropDow()
        {
            dropdowValue.ClearOptions();
            dropdowValue.AddOptions(Model.Values);
            // Finds the option whose text equals the value's string form, for example 60 becomes
            // "60" at index 1. Setting it without notify does not raise the dropdown's
            // onValueChanged.
            int index = Model.Values.IndexOf(Convert.ToString(Model.value));
            if (index >= 0) dropdowValue.SetValueWithoutNotify(index);
            dropdowValue.gameObject.SetActive(true);
        }
    }
}
