/*
 * Makes the pet follow the player every physics step. Beyond 1.5 units it turns toward the player
 * on the horizontal plane and closes in at 1.5 times the gap per second. Within range it sets the
 * animator "Speed" to zero once.
 */
using UnityEngine;

public class PetMove : MonoBehaviour
{
    public bool isRun;
    public Transform player;
    public float speed = 1;

    void FixedUpdate()
    {
        // The gap doubles as the pace: 4 units away gives a step of 4 × 1.5 × fixedDeltaTime, so
        // the pet slows as it closes in.
        speed = Vector3.Distance(player.position, transform.position);
        if (speed > 1.5f)
        {
            PetSmothFlow();
        }
        else
        {
            if (isRun)
            {
                isRun = false;
                gameObject.transform.GetComponent<Animator>().SetFloat("Speed", 0);
            }
        }
    }

    private void PetSmothFlow()
    {
        if (!isRun)

        {
            // "Speed" is set only when a run starts, so the animator keeps the gap measured at
            // that moment until the pet stops.
            gameObject.transform.GetComponent<Animator>().SetFloat("Speed", speed);
            isRun = true;
        }

        Vector3 p = new Vector3(player.position.x, gameObject.transform.position.y, player.position.z);

        transform.LookAt(p);

        transform.position = Vector3.MoveTowards(transform.position, player.position, Time.fixedDeltaTime * speed * 1.5f);
    }

    private void OutBusy()
    {
    }

}
