/*
 * Runs a state's operations one at a time: each receives the state as its completion delegate and
 * calls OperationComplete, which moves to the next. After the last one the state fires onComplete
 * and, when both a NextState resolver and an onNextState receiver are set, hands on the resolved
 * next state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.TrickBasedCardGame
{
	public class CardGameState : Operations.ICardGameOperationDelegate
	{
		public delegate void StateCompleteDelegate();
		public StateCompleteDelegate onComplete;
		public ICardGameStateDelegate onNextState;

		protected int 							m_OperatingIndex;
		protected Operations.CardGameOperation[] 	m_Operations;

		protected CardGameManager 	m_Manager;
		protected Operations.NextState 	m_NextState;

		public CardGameState(params Operations.CardGameOperation[] operations)
		{
			m_Operations = operations;
		}

		public Operations.NextState NextState
		{
			get { return m_NextState; }
			set { m_NextState = value; }
		}

		public void AddOperation(Operations.CardGameOperation operation)
		{
			m_Operations = ArrayAdd(m_Operations, operation);
		}

		/// <summary>
		/// Returns a new array one element longer with the item last; a null target yields a
		/// one-element array.
		/// </summary>
		public static T[] ArrayAdd<T>(T[] target, T item) 
		{
			T[] newArray;

			if (target != null) 
			{
				newArray = new T[target.Length + 1];
				target.CopyTo(newArray, 0);
				newArray[target.Length] = item;

			} 
			else 
			{
				newArray = new T[1];
				newArray[0] = item;
			}

			return newArray;
		}

		/// <summary>
		/// Returns the first operation of type T in list order, or null.
		/// </summary>
		public T GetOperation<T>() where T : Operations.CardGameOperation
		{
			foreach (var ope in m_Operations) 
			{
				if (ope is T) 
				{
					return ope as T;
				}
			}

			return null;
		}

		public virtual void Handle(CardGameManager manager)
		{
			m_Manager = manager;		
			m_OperatingIndex = 0;
			PerformNextOperation();
		}


		void PerformNextOperation()
		{
			// An empty operation list ends the state at once.
			if (m_OperatingIndex > m_Operations.Length - 1) 
			{
				ExitState();
				return;
			}

			Operations.CardGameOperation currOperation = m_Operations[m_OperatingIndex];
			currOperation.onComplete = this;
			currOperation.Handle(m_Manager);
		}

		public void OperationComplete()
		{
			// Detaching before advancing means the finished operation no longer points at this
			// state.
			m_Operations[m_OperatingIndex].onComplete = null;
			m_OperatingIndex++;
			PerformNextOperation();
		}

		void ExitState()
		{
			if (onComplete != null)
			{
				onComplete();
			}

			if (m_NextState != null && onNextState != null)
			{
				CardGameState nextState = m_NextState.GetNextState(m_Manager);
				onNextState.NextState(nextState);	
			}
		}
	}
}
