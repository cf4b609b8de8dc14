/*
 * Attribute for manifest editor fields that decides whether a field is enabled, either from a
 * fixed flag or from the current value of another field on the same object. isEnabled receives the
 * owning type and instance and compares that field's ToString() text with a target string.
 */
using System;


/**
 * This is for Manifest Editor
 **/
namespace LanvaTia.App.Core.Data
{
	public class ManifestEnableAttribute : ManifestEditorAttribute
	{
		public ManifestEnableAttribute(bool enable)
		{
			this.enable = enable;
			this.nullable = true;
			this.targetField = null;
			this.targetValue = null;
		}

		/// <summary>
		/// The default target "True" matches bool.ToString() for a true field.
		/// </summary>
		public ManifestEnableAttribute(string fieldName, string fieldValue="True")
		{
			this.targetField = fieldName;
			this.targetValue = fieldValue;
			this.nullable = false;
		}

		public string targetField;
		public string targetValue;
		public bool enable;

		/// <summary>
		/// With no target set, the fixed flag is returned. A missing field name, type, instance or
		/// field gives true. Otherwise the result is true only if the value's text equals
		/// targetValue exactly and is neither empty nor "null"; a bool field holding false gives
		/// "False" and disables.
		/// </summary>
		public bool isEnabled(Type parentType, object parentObject)
		{		
			if (string.IsNullOrEmpty(targetField) && string.IsNullOrEmpty(targetValue))
			{
				return this.enable;
			}

			if (string.IsNullOrEmpty(targetField) || parentType == null || parentObject == null) 
			{
				return true;
			}

			var field = parentType.GetField(targetField);
            if (field == null)
            {
                return true;
            }
			var valueObject = field.GetValue(parentObject);

			string valueString = valueObject == null ? null : valueObject.ToString();
			if (valueString != targetValue || string.IsNullOrEmpty(valueString) || valueString == "null")
			{
				return false;
			}

			return true;
		}			
	}
}
