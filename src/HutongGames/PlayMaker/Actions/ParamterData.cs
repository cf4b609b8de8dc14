/*
 * Serializable holder for one reflected method argument, used by ApplicationAction to store a
 * value per parameter. A ParamterType tag, chosen from the parameter's System.Type, decides which
 * of six PlayMaker variable fields is live. All six are allocated, but setters, getters and
 * conversions touch only the field that matches the tag. Typed Set overloads and
 * SetFromStringValue return false instead of writing when the tag doesn't match, and the As
 * getters return a default in that case.
 */
using HutongGames.PlayMaker;
using System;


namespace HutongGames.PlayMaker.Actions 
{ 
	[Serializable]
	public class ParamterData
	{
		public enum ParamterType
		{
			// Order is important and set in stone. If new types are added always insert above UnsupportedType
			Bool = 0,
			Int = 1, 
			Float = 2, 
			String = 3,
			UnityObject = 4,
			GameObject = 5,                // For even more specific types.                        
			UnsupportedType = 6,
		}

		/// <summary>
		/// An entry built this way is UnsupportedType, whose raw value is an empty string.
		/// </summary>
		public ParamterData()
			: this(ParamterType.UnsupportedType)
		{
		}

		/// <summary>
		/// Maps the raw type first, so typeof(Transform), for example, builds a UnityObject entry.
		/// </summary>
		public ParamterData(Type aRawType)
			: this(GetParameterTypeFromRawType(aRawType))
		{
		}

		/// <summary>
		/// All six wrappers are created whatever the tag, so whichever one the tag selects is never
		/// null.
		/// </summary>
		public ParamterData(ParamterType aParamterType)
		{
			m_ParamterType = aParamterType;
			
			m_BoolData = new FsmBool();
			m_IntData = new FsmInt();
			m_FloatData = new FsmFloat();
			m_StirngData = new FsmString();
			m_UnityObjectData = new FsmObject();
			m_GameObjectData = new FsmGameObject();
		}
		
		public ParamterType paramterType
		{
			get{ return m_ParamterType;	}
		}
		
		/// <summary>
		/// bool, long, int and short match by exact type equality. GameObject is tested before the
		/// general UnityEngine.Object check because it is also assignable to Object. Anything else,
		/// such as double or any enum, becomes UnsupportedType.
		/// </summary>
		public static ParamterType GetParameterTypeFromRawType(Type aRawType)
		{
			if (aRawType == typeof(bool))
			{
				return ParamterType.Bool;
			}
			else if(aRawType == typeof(long))
			{
				return ParamterType.Int;
			}
			else if(aRawType == typeof(int))
			{
				return ParamterType.Int;
			}
			else if(aRawType == typeof(short))
			{
				return ParamterType.Int;
			}
			else if(aRawType == typeof(float))
			{
				return ParamterType.Float;				
			}
			else if(aRawType == typeof(string))
			{
				return ParamterType.String;
			}
			else if(aRawType == typeof(UnityEngine.GameObject))
			{
				return ParamterType.GameObject;
			}
			else if(typeof(UnityEngine.Object).IsAssignableFrom(aRawType))
			{
				return ParamterType.UnityObject;
			}
			else
			{
				return ParamterType.UnsupportedType;
			}	
		}
		
		/// <summary>
		/// Each Set overload writes only when the tag matches, so calling Set(3) on a Float entry
		/// picks the int overload, returns false and leaves the value unchanged.
		/// </summary>
		public bool Set( bool aBool )
		{
			if( m_ParamterType == ParamterType.Bool )
			{
				m_BoolData.Value = aBool;
				return true;
			}
			
			return false;
		}
		
		public bool Set( float aFloat)
		{
			if( m_ParamterType == ParamterType.Float )
			{
				m_FloatData.Value = aFloat;
				return true;
			}
			
			return false;
		}
		
		public bool Set ( int anInteger)
		{
			if( m_ParamterType == ParamterType.Int )
			{
				m_IntData.Value = anInteger;
				return true;
			}
			
			return false;
		}
		
		public bool Set( string aString )
		{
			if( m_ParamterType == ParamterType.String )
			{
				m_StirngData.Value = aString;
				return true;
			}
			
			return false;
		}
		
		public bool Set( UnityEngine.Object anObject )
		{
			if( m_ParamterType == ParamterType.UnityObject )
			{
				m_UnityObjectData.Value = anObject;
				return true;
			}
			
			return false;
		}
		
		public bool Set( UnityEngine.GameObject aGameObject )
		{
			if( m_ParamterType == ParamterType.GameObject )
			{
				m_GameObjectData.Value = aGameObject;
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// bool.TryParse accepts "true" or "false" in any letter case, and float.TryParse and
		/// int.TryParse use the current culture. A failed parse returns false and keeps the old
		/// value. Object kinds cannot be parsed from text.
		/// </summary>
		public bool SetFromStringValue( string aStringValue )
		{
			switch( m_ParamterType )
			{
				case ParamterType.Bool:
					bool tempBoolValue = false;
					if (bool.TryParse( aStringValue, out tempBoolValue ))
					{
						m_BoolData.Value = tempBoolValue;
						return true;
					}
					else
					{
						return false;
					}  
				
				case ParamterType.Float:
					float tempFloatVaule = 0f;
					if (float.TryParse( aStringValue, out tempFloatVaule ))
					{
						m_FloatData.Value = tempFloatVaule;
						return true;
					}
					else
					{
						return false;
					}  
				
				
				case ParamterType.Int:
					int tempIntValue = 0;
					if (int.TryParse( aStringValue, out tempIntValue ))
					{
						m_IntData.Value = tempIntValue;
						return true;
					}
					else
					{
						return false;
					}  
				
				case ParamterType.String:
					// Assigns the string to the field itself through FsmString's implicit
					// conversion, replacing the wrapper rather than setting its Value; this case
					// always succeeds.
					m_StirngData = aStringValue;
					return true;
				
				case ParamterType.UnityObject:
					return false;
				
				case ParamterType.GameObject:
					 return false;
                
				default:
					return false;           

			}
			
		}
		
		/// <summary>
		/// Produces the boxed value handed to MethodInfo.Invoke; the Int case always boxes an int,
		/// even when the tag came from a long or short parameter.
		/// </summary>
		public object AsRawObject()
		{
			switch( m_ParamterType )
			{
				case ParamterType.Bool:
					return m_BoolData.Value;
				
				case ParamterType.Float:
					return m_FloatData.Value;
				
				case ParamterType.Int:
					return m_IntData.Value;
				
				case ParamterType.String:
					return m_StirngData.Value;
				
				case ParamterType.UnityObject:
					return m_UnityObjectData.Value;
				
				case ParamterType.GameObject:
					return m_GameObjectData.Value;
				
				// Unsupported entries yield string.Empty, not null.
				default:
					return string.Empty;

			}

		}
		
		/// <summary>
		/// On a tag mismatch each As getter returns false, 0 or null.
		/// </summary>
		public bool AsBool()
		{
			if( m_ParamterType == ParamterType.Bool )
			{
                return m_BoolData.Value;
			}
			
			return false;
			
		}
		
		
		public float AsFloat()
		{
			if( m_ParamterType == ParamterType.Float )
			{
				return m_FloatData.Value;
			}
			
			return default(float);		
		}
		
		public int AsInt()
		{
			if( m_ParamterType == ParamterType.Int )
			{
				return m_IntData.Value;
			}
			
			return default(int);			
		}
		
		public string AsString()
		{
			if( m_ParamterType == ParamterType.String )
			{
				return m_StirngData.Value;
			}
			
			return null;
			
		}
		
		public UnityEngine.Object AsUnityObject()
		{
			if( m_ParamterType == ParamterType.UnityObject )
			{
				return m_UnityObjectData.Value;
			}
			
			return null;
			
		}
		
		public UnityEngine.Object AsGameObject()
		{
			if( m_ParamterType == ParamterType.GameObject )
			{
				return m_GameObjectData.Value;
			}

			return null;
		}
		
		/// <summary>
		/// Calls the wrappers' own ToString rather than formatting the raw value; unsupported
		/// entries give an empty string.
		/// </summary>
		public string DataToString()
		{
			switch( m_ParamterType )
			{
				case ParamterType.Bool:
					return m_BoolData.ToString();

				case ParamterType.Float:
					return m_FloatData.ToString();
				
				case ParamterType.Int:
					return m_IntData.ToString();
				
				case ParamterType.String:
					return m_StirngData.ToString();
				
				case ParamterType.UnityObject:
					return m_UnityObjectData.ToString();
				
				case ParamterType.GameObject:
					return m_GameObjectData.ToString();
				
				default:
					return string.Empty;

			}
		}


		/// <summary>
		/// Tag that selects the live field; it is public so Unity serializes it along with the six
		/// wrappers below.
		/// </summary>
		public ParamterType m_ParamterType;
		public FsmBool m_BoolData;
		public FsmInt m_IntData;
		public FsmFloat m_FloatData;
		public FsmString m_StirngData;
		public FsmObject m_UnityObjectData;
		public FsmGameObject m_GameObjectData;		
	}
}
