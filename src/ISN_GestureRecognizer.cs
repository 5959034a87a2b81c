/*
 * Keeps one object alive across scene loads that turns numeric text into a swipe direction and
 * raises OnSwipe.
 */
using UnityEngine;
using System;
using SA.Common.Pattern;



public class ISN_GestureRecognizer : Singleton<ISN_GestureRecognizer> {


	/// <summary>
	/// The empty starting delegate lets OnSwipe be raised with no subscribers and no null check.
	/// </summary>
	public event Action<ISN_SwipeDirection> OnSwipe = delegate {};




	private void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	private void OnSwipeAction(string data) {
		// Convert.ToInt32 throws on non-numeric text.
		ISN_SwipeDirection dir = (ISN_SwipeDirection) Convert.ToInt32(data);
		OnSwipe (dir);
	}
}
