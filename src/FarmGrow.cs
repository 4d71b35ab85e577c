/*
 * Counts down a growth timer while isCountDown is false; when it runs out, PlantKind is set true
 * and the incremented CountFrequency is pushed to BotanyInteraction and the Animator.
 */
using UnityEngine;
public class FarmGrow : MonoBehaviour
{
    public float CountDownNumber ;
    public int CountFrequency;
    public bool isCountDown = true;
    public bool PlantKind = true;
    public int AcquisitionID;
	// Use this for initialization
	void Start () {
    }

	void FixedUpdate () {
        if (!isCountDown)
        {
            CountDownNumber -= Time.fixedDeltaTime;
            if (CountDownNumber <= 0)
            {
                if (!PlantKind)
                {
                    PlantKind = true;
                }
                // Stops further ticks; CountDownNumber is not reset here, so whatever clears
                // isCountDown again must also set a new time.
                isCountDown = true;
                CountFrequency += 1;
                this.gameObject.GetComponent<BotanyInteraction>().CountFrequency = CountFrequency;
                this.gameObject.GetComponent<Animator>().SetInteger("CountFrequency", CountFrequency);
            }

        }

    }
}
