/*
 * Runs the scripted tutorial hints. RunTutorial is a coroutine that branches on the current
 * mission number; each hint switches the game to RadioOff, shows one stage's objects and hides
 * others, then polls once per frame until that stage's first enabled object turns inactive before
 * switching the mode back. Boolean flags in GameScript.Get().tutorial record which hints of
 * missions 1, 2 and 26 have been shown, so they are skipped on later runs. Start must run before
 * RunTutorial or OtherTutorials, because both use the cached gamescript reference.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One tutorial stage: objects switched on and off together. Every stage used by RunTutorial needs
/// at least one stage_enable entry, because element 0 is polled to detect when the stage is closed.
/// </summary>
[System.Serializable]
public class _stageAction
{
    public GameObject[] stage_enable;
    public GameObject[] stage_disable;
}

[System.Serializable]
public class TutorialControl : MonoBehaviour
{
	GameScript gamescript;
	
	[System.NonSerialized]
	public static int stage_no;

	/// <summary>
	/// Mission 0 reads indices 0 to 2.
	/// </summary>
	public _stageAction[] stageAction;
	/// <summary>
	/// Mission 1 reads indices 0 to 7 and mission 2 reads 8 and 9, so the array needs at least ten
	/// entries for both missions.
	/// </summary>
	public _stageAction[] stageAction1;
	/// <summary>
	/// Only index 0 is read, by mission 26.
	/// </summary>
	public _stageAction[] stageAction2;
	
	public GameObject[] otherTutorials;

	// Use this for initialization
	public void Start ()
	{
		// Cached for StartCoroutine, ChangeMode, GetLifterPos and IsOrderMenuOn. It stays null if
		// no object named "MainScripts" exists.
		gamescript = (GameScript)GameObject.Find("MainScripts").GetComponent(typeof(GameScript));
	
	}	
	
	/// <summary>
	/// Shows otherTutorials[0] once, and only while the game is in PartSelect. It shares flag 0
	/// with the first mission 1 hint, so whichever runs first suppresses the other.
	/// </summary>
	public void OtherTutorials () {
		if(GameScript.Get().tutorial[0] == false && GameScript.Get().mode == gameMode.PartSelect)
		{
			gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RadioOff));
			otherTutorials[0].SetActiveRecursively(true);
			GameScript.Get().tutorial[0] = true;
		}
	}
	
	// Update is called once per frame
	public void Update ()
	{
	
	}
	
	/// <summary>
	/// The mission is checked once at entry. Any mission other than 0, 1, 2 or 26 ends the
	/// coroutine immediately. Each ChangeMode is started as a separate coroutine and not yielded
	/// on, so the tutorial carries on while the mode change runs.
	/// </summary>
	public IEnumerator RunTutorial()
	{
		Debug.Log ("Run Tutorial");
		if(GameScript.Get().mission == 0)
		{
			// zaczyna sie cutscene, wiec zaczynamy od ciemnego ekranu
			((CameraFade)Camera.main.GetComponent(typeof(CameraFade))).StartFade(new Color(0,0,0,0), 2.0f );
		
			print("Tutorial 1");
			// The one-second pause gives the fade time to start before the game switches to
			// RadioOff.
			yield return new WaitForSeconds(1);
			gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RadioOff));
			
			foreach(GameObject go in stageAction[0].stage_enable)
			{go.SetActiveRecursively(true);}
			foreach(GameObject go in stageAction[0].stage_disable)
			{go.SetActiveRecursively(false);}
			
			// Polling starts only after this second, so the game returns to Gameplay at least one
			// second after the stage appears, even if it is closed sooner.
			yield return new WaitForSeconds(1);
			// Mission 0 sets no tutorial flags, so this whole sequence replays every time mission
			// 0 starts.
			while(stageAction[0].stage_enable[0].active)
				yield return null;
			
			
			gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.Gameplay));
			
			// The second hint waits until the player switches the radio on.
			while(! RadioPlaylist.Get().IsOn())
				yield return null;
				
			print("Tutorial 2");
			
			yield return new WaitForSeconds(1);
			gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RadioOff));
			foreach(GameObject go in stageAction[1].stage_enable)
			{go.SetActiveRecursively(true);}
			foreach(GameObject go in stageAction[1].stage_disable)
			{go.SetActiveRecursively(false);}
			
			while(stageAction[1].stage_enable[0].active)
				yield return null;
			
			gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.Gameplay));
			// Stays in this loop until GetLifterPos reports exactly 1.
			while(gamescript.GetLifterPos() != 1)
				yield return null;
			
			print("Tutorial 3");
			
			yield return new WaitForSeconds(4);
			gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RadioOff));
			
			foreach(GameObject go in stageAction[2].stage_enable)
			{go.SetActiveRecursively(true);}
			foreach(GameObject go in stageAction[2].stage_disable)
			{go.SetActiveRecursively(false);}
			
			while(stageAction[2].stage_enable[0].active)
				yield return null;
				
			// NextMission is started rather than awaited, so "Tutorial End" prints straight away.
			GameplayScript.Get().StartCoroutine(GameplayScript.Get().NextMission());
			print("Tutorial End");
			
		}
		
		else if(GameScript.Get().mission == 1)
		{
			// Missions 1, 2 and 26 wait for the car to load before any hint.
			while(! GameScript.Get().CarLoaded())
				yield return null;
			
			if(!GameScript.Get().tutorial[0])
			{
				// The flag is set before the one-second wait, so this hint counts as shown even if
				// the coroutine stops during that wait.
				GameScript.Get().tutorial[0] = true;
				yield return new WaitForSeconds(1);
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RadioOff));
				foreach(GameObject go in stageAction1[0].stage_enable)
				{go.SetActiveRecursively(true);}
				foreach(GameObject go in stageAction1[0].stage_disable)
				{go.SetActiveRecursively(false);}
				
				while(stageAction1[0].stage_enable[0].active)
					yield return null;
				
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RobotEvent));
			}
			
			
			if(!GameScript.Get().tutorial[1])
			{
				// Waits for the order menu to close, so the hint never appears on top of it.
				while(gamescript.IsOrderMenuOn())
					yield return null;
				
				GameScript.Get().tutorial[1] = true;
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RadioOff));
				foreach(GameObject go in stageAction1[1].stage_enable)
				{go.SetActiveRecursively(true);}
				foreach(GameObject go in stageAction1[1].stage_disable)
				{go.SetActiveRecursively(false);}
				while(stageAction1[1].stage_enable[0].active)
					yield return null;
				
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RobotEvent));
			}
			
			
			if(!GameScript.Get().tutorial[2])
			{
				// Advances only when item 61's new-item count equals exactly 1.
				while(Inventory.Get().GetNewItemsById(61) != 1 )
					yield return null;
				GameScript.Get().tutorial[2] = true;
				yield return new WaitForSeconds(0.5f);
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RadioOff));
				foreach(GameObject go in stageAction1[2].stage_enable)
				{go.SetActiveRecursively(true);}
				foreach(GameObject go in stageAction1[2].stage_disable)
				{go.SetActiveRecursively(false);}
				
				while(stageAction1[2].stage_enable[0].active)
					yield return null;
				
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RobotEvent));
			}
			
			
			if(!GameScript.Get().tutorial[3])
			{
				// Waits until the player reaches PartSelect.
				while(GameScript.Get().mode != gameMode.PartSelect)
					yield return null;
				GameScript.Get().tutorial[3] = true;
				yield return new WaitForSeconds(0.5f);
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RadioOff));
				foreach(GameObject go in stageAction1[3].stage_enable)
				{go.SetActiveRecursively(true);}
				foreach(GameObject go in stageAction1[3].stage_disable)
				{go.SetActiveRecursively(false);}
				
				while(stageAction1[3].stage_enable[0].active)
					yield return null;
				
				// Stage 4 follows stage 3 with no mode change in between, so both hints share one
				// RadioOff period.
				foreach(GameObject go in stageAction1[4].stage_enable)
				{go.SetActiveRecursively(true);}
				foreach(GameObject go in stageAction1[4].stage_disable)
				{go.SetActiveRecursively(false);}
				while(stageAction1[4].stage_enable[0].active)
					yield return null;
				
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.Gameplay));
			}
			
			if(!GameScript.Get().tutorial[4])
			{
				// Advances only when item 61's used count equals exactly 1.
				while(Inventory.Get().GetUsedItemsById(61) != 1 )
					yield return null;
				GameScript.Get().tutorial[4] = true;
				yield return new WaitForSeconds(0.5f);
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RadioOff));
				foreach(GameObject go in stageAction1[5].stage_enable)
				{go.SetActiveRecursively(true);}
				foreach(GameObject go in stageAction1[5].stage_disable)
				{go.SetActiveRecursively(false);}
				
				while(stageAction1[5].stage_enable[0].active)
					yield return null;
				
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.Gameplay));
			}
			
			if(!GameScript.Get().tutorial[5])
			{
				// Unlike the loops before it, this one waits until item 49's used count drops to
				// 0.
				while(Inventory.Get().GetUsedItemsById(49) != 0 )
					yield return null;
				GameScript.Get().tutorial[5] = true;
				yield return new WaitForSeconds(0.5f);
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RadioOff));
				foreach(GameObject go in stageAction1[6].stage_enable)
				{go.SetActiveRecursively(true);}
				foreach(GameObject go in stageAction1[6].stage_disable)
				{go.SetActiveRecursively(false);}
				
				while(stageAction1[6].stage_enable[0].active)
					yield return null;
				
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.Gameplay));
			}
			
			if(!GameScript.Get().tutorial[6])
			{
				// Keeps waiting while any one of three conditions fails: the tutorial mission
				// goals, the bolt check, or being in Garage mode.
				while( (! GameScript.Get().CheckMissionGoalsForTutorial() )  || (! GameScript.Get().CheckCarPartsBolts() ) || GameScript.Get().mode != gameMode.Garage)
					yield return null;
				GameScript.Get().tutorial[6] = true;
				yield return new WaitForSeconds(0.5f);
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RadioOff));
				foreach(GameObject go in stageAction1[7].stage_enable)
				{go.SetActiveRecursively(true);}
				foreach(GameObject go in stageAction1[7].stage_disable)
				{go.SetActiveRecursively(false);}
				
				while(stageAction1[7].stage_enable[0].active)
					yield return null;
				
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.Gameplay));
			}
			
			
			
			
			
		}
		else if(GameScript.Get().mission == 2)
		{
			while(! GameScript.Get().CarLoaded())
				yield return null;
				
			if(!GameScript.Get().tutorial[7])
			{
				// Mission 2 takes its stages from stageAction1 at indices 8 and 9, after mission
				// 1's eight stages.
				GameScript.Get().tutorial[7] = true;
				yield return new WaitForSeconds(1);
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RadioOff));
				foreach(GameObject go in stageAction1[8].stage_enable)
				{go.SetActiveRecursively(true);}
				foreach(GameObject go in stageAction1[8].stage_disable)
				{go.SetActiveRecursively(false);}
				
				while(stageAction1[8].stage_enable[0].active)
					yield return null;
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RobotEvent));
			}
			
			if(!GameScript.Get().tutorial[8])
			{
				GameScript.Get().tutorial[8] = true;
				yield return new WaitForSeconds(1);
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RadioOff));
				foreach(GameObject go in stageAction1[9].stage_enable)
				{go.SetActiveRecursively(true);}
				foreach(GameObject go in stageAction1[9].stage_disable)
				{go.SetActiveRecursively(false);}
				
				while(stageAction1[9].stage_enable[0].active)
					yield return null;
				
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.Gameplay));
			}
		}
		
		else if(GameScript.Get().mission == 26)// mission test path
		{
			Debug.Log("misja z path test");
			while(! GameScript.Get().CarLoaded())
				yield return null;
			
			// Flag 9 keeps the cutscene from replaying. Unlike mission 0, the fade here happens
			// only on the first run.
			if(!GameScript.Get().tutorial[9])
			{
				// zaczyna sie cutscene, wiec zaczynamy od ciemnego ekranu
				((CameraFade)Camera.main.GetComponent(typeof(CameraFade))).StartFade(new Color(0,0,0,0), 2.0f );
				yield return new WaitForSeconds(1);
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RadioOff));
			
				foreach(GameObject go in stageAction2[0].stage_enable)
				{go.SetActiveRecursively(true);}
				foreach(GameObject go in stageAction2[0].stage_disable)
				{go.SetActiveRecursively(false);}
				
				// As in mission 0, this extra second sets the minimum time before the mode
				// switches to RobotEvent.
				yield return new WaitForSeconds(1);
				while(stageAction2[0].stage_enable[0].active)
					yield return null;
				
				gamescript.StartCoroutine(gamescript.ChangeMode(gameMode.RobotEvent));
			}
		}
	}
}
