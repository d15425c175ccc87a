/*
 * Starts an animator state on each listed player, chosen by the code at the same index in ml_anim.
 */
using UnityEngine;
using System.Collections.Generic;

public class c_anim : MonoBehaviour {

public	List<GameObject> ml_players = new List<GameObject>();
public	List<int> ml_anim = new List<int>();
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void f_startAnim()
	{
		// ml_anim is read at the same index as ml_players, so it needs at least as many entries.
		// Codes 1 to 7 play a state by name on the first child Animator; any other code leaves
		// that player as it is.
		int len = ml_players.Count;
		for(int i = 0;i< len;i++)
		{
			if(ml_anim[i] == 1) ml_players[i].GetComponentInChildren<Animator>().Play("idle");
			if(ml_anim[i] == 2) ml_players[i].GetComponentInChildren<Animator>().Play ("car_idle_out");
			if(ml_anim[i] == 3) ml_players[i].GetComponentInChildren<Animator>().Play ("car_idle");
			if(ml_anim[i] == 4) ml_players[i].GetComponentInChildren<Animator>().Play ("car_startin");
			if(ml_anim[i] == 5) ml_players[i].GetComponentInChildren<Animator>().Play ("run");
			if(ml_anim[i] == 6) ml_players[i].GetComponentInChildren<Animator>().Play ("leaving_the_room");
			if(ml_anim[i] == 7) ml_players[i].GetComponentInChildren<Animator>().Play ("leaving_the_room 1");
		}
	}


}
