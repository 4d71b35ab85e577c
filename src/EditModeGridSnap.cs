/*
 * In the editor only, rounds the object's local position on each axis to the nearest multiple of
 * snapValue on every Update, and does nothing while playing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditModeGridSnap : MonoBehaviour 
{
	public float snapValue = 0.5f;
	/// <summary>
	/// Private and never changed here, so all three axes are snapped.
	/// </summary>
	bool snapX = true;
	bool snapY = true;
	bool snapZ = true;
  
	// Update is called once per frame
	void Update () 
	{
        Debug.Log(Application.isPlaying);
        if (Application.isPlaying)
        {
            return;
        }
        // Scales, rounds and scales back, e.g. snapValue 0.5 gives inverse 2, and x 1.3 becomes
        // round(2.6) / 2 = 1.5.
        float snapValueInverse = 1f / snapValue;
      transform.localPosition = new Vector3
		(
			snapX ? Mathf.Round(transform.localPosition.x * snapValueInverse) / snapValueInverse : transform.localPosition.x,
			snapY ? Mathf.Round(transform.localPosition.y * snapValueInverse) / snapValueInverse : transform.localPosition.y,
			snapZ ? Mathf.Round(transform.localPosition.z * snapValueInverse) / snapValueInverse : transform.localPosition.z
		);
        Debug.Log(1);
    }
}
