/*
 * Routes each Escape press to the most recently registered back handler, or quits the application
 * when none are registered. Init hooks the listener event and must run before any presses are
 * handled.
 */
using UnityEngine;
using System.Collections.Generic;

public static class EscapeButtonHandler
{
	
	public static List<IEscapeBackable> backStack = new List<IEscapeBackable>();
	public static bool canShowPause = true;

	public static void Init()
	{
		EscapeButtonListener.Create();
		EscapeButtonListener.EscapeEvent += EscapePressed;
	}
	static void EscapePressed()
	{
		if (!canShowPause)
			return;			
		// The last item in the list is treated as the top of the stack.
		if (backStack.Count > 0)
		{
			int nStack = backStack.Count-1;
			backStack[nStack].EscapeButtonAction();
		}
		else
		{
			Application.Quit();
		}
	}

	public static void Register(IEscapeBackable item)
	{
		backStack.Add(item);
	}

	public static void Deregister(IEscapeBackable item)
	{
		if (backStack.Contains(item))
		{
			backStack.Remove(item);
		}
	}
	public static void Reset() {
		backStack.Clear();
	}
}
