/*
 * An NPC whose touch opens the ranking panel on the scene's TengokuCanvas.
 */
using UnityEngine;

public class RankingNPC : NPC
{
	public override void HitedHero ()
	{
		FindObjectOfType<TengokuCanvas> ().OpenRankingPanel ();
	}
}
