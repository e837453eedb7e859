/*
 * Tints chosen material slots toward full red by heat. Setup must run first to record each slot's
 * red value. HeatToColor then sets red to default + (1 - default) · cur/max and keeps green and
 * blue. Example: a default of 0.2 at heat 50 of 100 gives 0.6.
 */
using UnityEngine;

[System.Serializable]
public struct ObjMaterial
{

	public MeshRenderer myRend;
	public int[] materialSlots;
	private float[] defaultReds;
	public float[] DefaultReds{get{return defaultReds;}set{defaultReds = value;}}
	public void Setup()
	{
		defaultReds = new float[materialSlots.Length];
		for (int i = 0; i < materialSlots.Length; i++) {
			defaultReds[i] = myRend.materials[materialSlots[i]].color.r;
		}
	}

	public void HeatToColor(float curSlottedHeat, float maxSlottedHeat)
	{
		for (int i = 0; i < materialSlots.Length; i++) {

			myRend.materials[materialSlots[i]].color = new Color (defaultReds[i]+(1-defaultReds[i])*(curSlottedHeat/maxSlottedHeat), myRend.materials[materialSlots[i]].color.g, myRend.materials[materialSlots[i]].color.b);

		}

	}
}
