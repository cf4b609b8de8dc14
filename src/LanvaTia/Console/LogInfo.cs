/*
 * Immutable log record: a message, its filter, a system name and an optional type identifier, all
 * set by the constructor and read through get-only properties.
 */
using System;

namespace LanvaTia.Console
{
	public class LogInfo
	{
		private TypeIdentifier _typeID;
		private MessageFilter _filterID;
		private string _systemName;
		private string _message;
		public LogInfo(string message, MessageFilter id, string system = "", TypeIdentifier typeID = null)
		{
			_message = message;
			_filterID = id;
			// Stored lowercased, so "UI" and "ui" give the same systemName.
			_systemName = system.ToLower();
			_typeID = typeID;
		}
		
		private LogInfo(){}
		public TypeIdentifier typeID {
			get {
				return _typeID;
			}
		}
		public MessageFilter filterID {
			get {
				return _filterID;
			}
		}
		
		public string systemName {
			get {
				return _systemName;
			}
		}
		
		public string message {
			get {
				return _message;
			}
		}
	}
}
