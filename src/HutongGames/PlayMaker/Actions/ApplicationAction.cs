/*
 * PlayMaker state action that, on entering its state, finds a loaded component of a type named by
 * a string and calls one of its public instance methods by reflection, with arguments held in a
 * ParamterData array. The method is persisted as its MethodInfo.ToString() text and turned back
 * into a MethodInfo by scanning the type's public instance methods for an equal string. Setting
 * selectedMethodInfo rebuilds the argument array to match the method's parameters. OnEnter
 * re-resolves the method, locates the target, converts each ParamterData to a boxed value and
 * invokes, then always finishes in the same frame.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using Zenject;

namespace HutongGames.PlayMaker.Actions 
{
	[
		ActionCategory("LanvaTia/Core"),
		Tooltip("Invokes a Method in a Behaviour attached to a Game Object. See Unity InvokeMethod docs.")
	]
	public class ApplicationAction : FsmStateAction 
	{
		[RequiredField]
		[UIHint(UIHint.Script)]
		[Tooltip("The behaviour that contains the method.")]
		public FsmString m_Behaviour = new FsmString();

		/// <summary>
		/// Serialized signature text from GetMethodIdentifier, such as "Void Play(Int32)"; it is
		/// the only persisted link to the chosen method.
		/// </summary>
		[UnityEngine.SerializeField]
		public string m_MethodIdentifier;

		/// <summary>
		/// Resolved method cache; it is not serialized, so after loading it is rebuilt lazily by
		/// the getter or in OnEnter.
		/// </summary>
		private System.Reflection.MethodInfo m_SelectedMethodInfo;

		[UnityEngine.SerializeField]
		public ParamterData[] m_ParamaterValues;

		/// <summary>
		/// Argument array reused for Invoke and reallocated only when the parameter count changes.
		/// </summary>
		private object[] m_RawParameterBuffer;
		
		public FsmString behaviour
		{
			get{ return m_Behaviour;}
			set{ m_Behaviour = value;}
		}
		
		public string methodIdentifier
		{
			get{ return m_MethodIdentifier;	}
		}
		
		public System.Reflection.MethodInfo selectedMethodInfo
		{
			get
			{
				// If resolution fails the field stays null, so each later access tries again.
				if ( m_SelectedMethodInfo==null)
				{        
					m_SelectedMethodInfo = ResolveMethodInfoFrom( m_MethodIdentifier );
				}
				
				return m_SelectedMethodInfo;				
			}
			
			// Setting writes the identifier and replaces every argument slot with fresh defaults,
			// dropping earlier values even when the same method is set again.
			set
			{
				m_SelectedMethodInfo = value;
				m_MethodIdentifier = GetMethodIdentifier( m_SelectedMethodInfo );
				InitParamterList( m_SelectedMethodInfo );
			}
			
		}

		[Inject]
		public void Initialize ()
		{

		}

		/// <summary>
		/// Clears the target and method but leaves the argument array as it is.
		/// </summary>
		public override void Reset ()
		{			
			m_Behaviour = null;
			m_SelectedMethodInfo = null;
			m_MethodIdentifier = string.Empty;
		}
		
		/// <summary>
		/// MethodInfo.ToString includes the return type and parameter types, so overloads that
		/// differ in parameters get distinct identifiers.
		/// </summary>
		public static string GetMethodIdentifier(System.Reflection.MethodInfo selectedMethodInfo)
		{
			string result = selectedMethodInfo.ToString();
			return result;

		}
		
		/// <summary>
		/// Returns null for a missing array or for an index outside 0 to Length-1 instead of
		/// throwing.
		/// </summary>
		public ParamterData GetParameterValueAt( int index )
		{
			if( m_ParamaterValues == null )
			{
				return null;
			}
			
			if( index < 0 || index >= m_ParamaterValues.Length )
			{
				return null;
			}
			
			
			return m_ParamaterValues[index];
		}
		
		public int GetParamaterListSize()
		{
			if( m_ParamaterValues == null )
			{
				return 0;
			}
			else
			{
				return m_ParamaterValues.Length;
			}
			
		}

		/// <summary>
		/// Keeps existing entries where it can: the array is truncated or grown to the method's
		/// parameter count and only null slots are filled. With 2 stored values and a 3-parameter
		/// method, the first two are kept and slot 2 gets a default for the third parameter's type.
		/// </summary>
		private void ResizeParamterList( System.Reflection.MethodInfo aMethodInfo )
		{
			if( aMethodInfo == null )
			{
				m_ParamaterValues = null;
				return;
			}
			
			
			if( m_ParamaterValues == null )
			{
				InitParamterList( aMethodInfo );
				return;
			}
			
			ParameterInfo[] tempParamaterInfoArray = aMethodInfo.GetParameters();
			
			if( tempParamaterInfoArray.Length != m_ParamaterValues.Length )
			{
				System.Array.Resize(ref m_ParamaterValues, tempParamaterInfoArray.Length );
			}
			
			for( int index = 0; index < m_ParamaterValues.Length; ++index )
			{
				if( m_ParamaterValues[index] == null )
				{
					m_ParamaterValues[index] = new ParamterData(tempParamaterInfoArray[index].ParameterType );			
				}
				
			}	
			
		}
		
		/// <summary>
		/// Returns null when the behaviour string names no type found by
		/// ReflectionUtils.GetGlobalType; otherwise returns the first public instance method whose
		/// identifier compares equal to the given string.
		/// </summary>
		private System.Reflection.MethodInfo ResolveMethodInfoFrom( string aethodIdentifier )
		{
			Type selectedType = behaviour == null ? null : ReflectionUtils.GetGlobalType(  behaviour.Value );
			if( selectedType == null )
			{
				return null;
			}
			MethodInfo[] tempMethodInfoArray = selectedType.GetMethods( BindingFlags.Instance | BindingFlags.Public ).ToArray();	
			
			foreach( MethodInfo mi in tempMethodInfoArray )
			{
				if( GetMethodIdentifier(mi).CompareTo( aethodIdentifier ) == 0 )
				{				
					return mi;	
				}
			}
			
			
			return null;
			
		}
		
		private void InitParamterList( System.Reflection.MethodInfo aMethodInfo )
		{
			if( aMethodInfo == null )
			{
				m_ParamaterValues = null;
				return;
			}

			ParameterInfo[] tempParamaterInfoArray = aMethodInfo.GetParameters();
			m_ParamaterValues = new ParamterData[tempParamaterInfoArray.Length];
			
			for( int index = 0; index < m_ParamaterValues.Length; ++index )
			{
				m_ParamaterValues[index] = new ParamterData(tempParamaterInfoArray[index].ParameterType );				 
			}
			
		}
		
		
		public override void OnEnter()
		{
			// Resolved again on every entry, so a changed identifier or type name takes effect.
			m_SelectedMethodInfo = ResolveMethodInfoFrom( m_MethodIdentifier );

			if( behaviour != null )
			{			
				Type selectedType = ReflectionUtils.GetGlobalType(  behaviour.Value );
				
				if (selectedType != null)
				{
					// FindObjectOfType returns one loaded object of that type, and only its
					// GameObject is passed on.
					UnityEngine.MonoBehaviour selectedCom = (MonoBehaviour) UnityEngine.Object.FindObjectOfType( selectedType );
					if (selectedCom != null)
					{
						DoInvokeMethod( selectedCom.gameObject );
					}
				}


			}
			Finish();
		}

		
		void DoInvokeMethod(GameObject go)
		{

			if (go == null)
			{
				return;
			}

			// The component is fetched again on that GameObject by the same type name; if it is
			// missing, a warning is logged and no call is made.
			MonoBehaviour component = go.GetComponent(ReflectionUtils.GetGlobalType( behaviour.Value )) as MonoBehaviour;
			if (component == null )
			{
				LogWarning("InvokeMethod: " + go.name + " missing behaviour: " + behaviour.Value);
				return;
			}

			if( m_RawParameterBuffer == null || m_RawParameterBuffer.Length != m_ParamaterValues.Length  )
			{
				m_RawParameterBuffer = new object[ m_ParamaterValues.Length] ;
			}

			int index = 0;
			// Each ParamterData is converted in order, so buffer positions line up with the
			// method's parameter positions.
			foreach( ParamterData tempParameterData in m_ParamaterValues )
			{
				m_RawParameterBuffer[index] = tempParameterData.AsRawObject() ;
				++index;
			}
			
			// With no resolved method nothing is invoked, but OnEnter still finishes.
			if( m_SelectedMethodInfo != null )
			{
				m_SelectedMethodInfo.Invoke( component, m_RawParameterBuffer );
			}	

		}	

		public override void OnExit()
		{
			
		}	
	}
}
