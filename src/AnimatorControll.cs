using System.Collections;
using UnityEngine;

/// <summary>
/// Sets a runner's Animator parameters (run, joy, startle, out_of_car). The Animator is on this
/// object or on a child.
/// </summary>
public class AnimatorControll : MonoBehaviour {

	Animator animator;

	void Awake () {
		animator = GetComponentInChildren<Animator>();
	}

	public void SetRun (bool isRun) {
		animator.SetBool("run", isRun);
	}

	public void SetJoy (bool isJoy) {
		animator.SetBool("joy", isJoy);
	}

	/// <summary>
	/// One startle: the parameter stays on for the length of the startle clip.
	/// </summary>
	public void SetStartle () {
		StartCoroutine(StartleCoroutine());
	}

	public void SetStartle (bool isStartle) {
		animator.SetBool("startle", isStartle);
	}

	public void SetOutOfCar (bool isOutOfCar) {
		animator.SetBool("out_of_car", isOutOfCar);
	}

	/// <summary>
	/// Length in seconds of the controller's clip with this name, 0 when there is none.
	/// </summary>
	public float GetLenghtAnim (string name) {
		AnimationClip[] clips = animator.runtimeAnimatorController.animationClips;

		for(int i = 0; i < clips.Length; i++) {
			if(clips[i].name == name) {
				return clips[i].length;
			}
		}

		return 0f;
	}

	IEnumerator StartleCoroutine () {
		SetStartle(true);

		yield return new WaitForSeconds(GetLenghtAnim("startle"));

		SetStartle(false);
	}
}
