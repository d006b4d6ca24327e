using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable holder of per-puzzle index arrays and a remaining-letter count.
/// </summary>
[Serializable]
class LevelData {
	public int[] indexJawabanReveal;
	public int[] indexHurufDelete;
	public int[] indexSisaJawabanReveal;
	public int remainingLetter;
}
