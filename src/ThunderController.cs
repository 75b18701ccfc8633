/*
 * Plays lightning bursts with a light flicker. OnEnable plays every bolt once. SpawnThunder, with
 * probability ThunderChance, flickers GeneralLight and plays one random bolt, sometimes also its
 * neighbour. ActivateThunder switches the Animator on or off and resets the chance.
 */
using UnityEngine;
using OBTAVEL;
using DG.Tweening;

public class ThunderController : MonoBehaviour {

    public Light GeneralLight;
    public ParticleSystem[] Thunderbolts;

    private float ThunderChance = 0.2f;

    void Awake () {
		
	}

    void OnEnable()
    {
        for (int i = 0; i < Thunderbolts.Length; i++)
        {
            InitThunder( i);
        }
    }

    public void ActivateThunder(bool param, float chance = 0.5f)
    {        
        GetComponent<Animator>().enabled = param;
        ThunderChance = chance;
    }

    public void SpawnThunder()
    {
        // With chance 0.5 a strike happens half the time, and a second bolt needs a further roll
        // below 0.25, so 0.125 overall.
        if (Random.value < ThunderChance)
        {
            int index = Random.Range(0, Thunderbolts.Length);
            Sequence seq = DOTween.Sequence();
            // Dims to 0.5 over 0.1 s, then returns to the intensity read now; the pair plays
            // twice.
            seq.Append(GeneralLight.DOIntensity(.5f, 0.1f)).Append(GeneralLight.DOIntensity(GeneralLight.intensity, 0.1f)).SetLoops(2);
            InitThunder(index);
            if (Random.value < ThunderChance * .5f)
            {
                // Wraps from the last index back to 0.
                index = (index + 1) % Thunderbolts.Length;
                InitThunder(index);
            }
        }
    }

    private void InitThunder(int index)
    {
        // Keeps bolts 2 units inside each screen edge; local y and z are set to 0.
        Thunderbolts[index].transform.localPosition = Vector3.right * Random.Range(GetScreen.left + 2f, GetScreen.right - 2f);
        Thunderbolts[index].Play();
    }
}
