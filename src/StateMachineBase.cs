using UnityEngine;
using System.Collections;
using System.Reflection;

/// <summary>
/// Runs a subclass's <State>_EnterState, <State>_ExitState and <State>_Update, found by name.
/// </summary>
public class StateMachineBase : MonoBehaviour
{
	private System.Enum currentState;
	private MethodInfo updateMethod;
	
	public System.Enum CurrentState
	{
		get { return currentState; }
		set {
			if ( currentState != null ) StartStateCoroutine("_ExitState");
			currentState = value;
			StartStateCoroutine("_EnterState");
			updateMethod = FindStateMethod("_Update");
		}
	}
	
	void Update()
	{
		if ( updateMethod != null ) updateMethod.Invoke(this, null);
	}
	
	private MethodInfo FindStateMethod(string suffix)
	{
		return GetType().GetMethod(currentState + suffix, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
	}
	
	private void StartStateCoroutine(string suffix)
	{
		MethodInfo method = FindStateMethod(suffix);
		if ( method != null ) StartCoroutine((IEnumerator)method.Invoke(this, null));
	}
}
