/*
 * Spawns hint effects in the hidden-object scene. When hogManager allows it, a random active item
 * of the current case gets one hint prefab at its transform. If no item is active and no action is
 * running, the case's two action transforms each get one, half a second apart.
 */
using System.Collections;
using UnityEngine;

public class HintManagerHOG : HintManager {
	
	public BaseHOGManager hogManager;
	public HUDManager hudManager;
	public Transform[] case1;
	public Transform case1Action0;
	public Transform case1Action1;
	public Transform[] case2;
	public Transform case2Action0;
	public Transform case2Action1;
	public Transform[] case3;
	public Transform case3Action0;
	public Transform case3Action1;
	
	public override bool IsAllowOperation()
	{
		if (!hogManager.IsAllowOperation())
			return false;

		return true;
	}
	
	/// <summary>
	/// The body is empty, so HintManager's Start does not run for this object.
	/// </summary>
	protected override void Start () 
	{
	}
	
	/// <summary>
	/// All work happens before returning, and the method returns null rather than a running
	/// enumerator.
	/// </summary>
	public override IEnumerator ShowHint () 
	{
		base.ShowHint();

		if (!hogManager.IsAllowOperation())
			return null;
		
		int caseIndex = hogManager.GetCaseIndex();
		int[] activeIndexes = hogManager.GetActiveIndexes();
		
		int myIndex		= -1;
		bool needForce	= false;
		
		if(activeIndexes != null && activeIndexes.Length > 0)
		{
			// Random.Range with ints excludes its maximum. With active indexes {3, 5}, myIndex is
			// 3 or 5, and for case 0 the hint goes to case1[3] or case1[5].
			int index = Random.Range(0, activeIndexes.Length);
			
			myIndex = activeIndexes[index];
		}
		
		// The two-step hint fires only when no item index was picked and hogManager reports no
		// action in progress. A case index outside 0 to 2 shows nothing in either branch.
		if(myIndex == -1)
			needForce = !hogManager.GetIsActionActive();
		
		if(myIndex != -1)
		{
			switch(caseIndex)
			{
				case(0):
					CreateHintsHOG(case1[myIndex]);
					break;
				case(1):
					CreateHintsHOG(case2[myIndex]);
					break;
				case(2):
					CreateHintsHOG(case3[myIndex]);
					break;
			}
		}
		else if(needForce)
		{
			switch(caseIndex)
			{
				case(0):
					StartCoroutine( CreateHintsHOG( case1Action0, case1Action1 ) );
					break;
				case(1):
					StartCoroutine( CreateHintsHOG(case2Action0, case2Action1 ) );
					break;
				case(2):
					StartCoroutine( CreateHintsHOG( case3Action0, case3Action1 ) );
					break;
			}
		}
		
		return null;
	}
	
	protected void CreateHintsHOG(Transform pos)
	{
		audio.Play();
		Instantiate(hintShowerScenePrf, pos.position, Quaternion.identity);
	}
	protected IEnumerator CreateHintsHOG(Transform pos0, Transform pos1)
	{
		audio.Play();
		// The first prefab is renamed Action0, and the second appears 0.5 seconds later at pos1.
		GameObject hintShowerGo0 = Instantiate(hintShowerScenePrf, pos0.position, Quaternion.identity) as GameObject; hintShowerGo0.name = "Action0";
		yield return new WaitForSeconds(0.5f);
		Instantiate(hintShowerScenePrf, pos1.position, Quaternion.identity);
	}
}
