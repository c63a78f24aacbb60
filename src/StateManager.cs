using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ステート管理. Each state is a component on the owner's object, enabled only while current.
/// </summary>
public class StateManager<TEnum, TOwner> where TOwner : Component
{
	private Dictionary<TEnum, State<TOwner>> m_States = new Dictionary<TEnum, State<TOwner>>();
	private State<TOwner> m_Current = null;
	private TEnum m_CurrentStateNo;

	/// <summary>
	/// ステートを追加. The state starts disabled.
	/// </summary>
	public void AddState( TEnum key, Type type, TOwner owner )
	{
		State<TOwner> state = (State<TOwner>)owner.gameObject.AddComponent( type );
		state.Owner = owner;
		state.enabled = false;
		m_States[key] = state;
	}

	/// <summary>
	/// ステート切り替え. An unknown key leaves the current state as it is.
	/// </summary>
	public void Change( TEnum key )
	{
		State<TOwner> next;
		if( !m_States.TryGetValue( key, out next ) ) return;

		if( m_Current != null )
		{
			m_Current.OnExit();
			m_Current.enabled = false;
		}
		m_Current = next;
		m_CurrentStateNo = key;
		next.enabled = true;
		next.OnEnter();
	}

	public TEnum CurrentStateNo { get { return m_CurrentStateNo; } }
}
