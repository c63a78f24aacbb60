/*
 * Base state holding its owner and overridable enter and exit hooks.
 */
using UnityEngine;

public class State<T> : MonoBehaviour 
{
	private T mOwner;

	public virtual void	OnEnter(){}
	public virtual void	OnExit() {}

	public T Owner
	{
		get { return mOwner; }
		set {mOwner = value;}
	}
}
