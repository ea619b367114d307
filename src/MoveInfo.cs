/*
 * When its scale tween ends, rewinds the tween, clears WrongMoveTaken and shrinks the object to
 * zero.
 */
using UnityEngine;

public class MoveInfo : MonoBehaviour
{
	public void OnCompleteScaleTween()
	{
		GetComponent<TweenScale>().ResetToBeginning();
		
		GameController.inst.WrongMoveTaken = false;

		transform.localScale = Vector3.zero;
	}
}
