/*
 * A scene metadata asset that adds an editable name and description, kept in serialized private
 * fields and exposed through read-write properties.
 */
using UnityEngine;

namespace LanvaTia.App.Core
{
	[CreateAssetMenu(
		fileName = "anApplicationScreenData",
		menuName = "Context/Createw Applicaiton Screen Data",
		order = 1)]
	public class ContextData : SceneMetaData
	{
		[SerializeField]
		private string m_ContextName;

		public string contextName
		{
			get { return m_ContextName; }
			set { m_ContextName = value; }
		}

		[SerializeField]
		private string m_Description;

		public string description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		public ContextData()
		{
		}
	}
}
