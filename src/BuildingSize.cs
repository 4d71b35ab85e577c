/*
 * Tints a build preview green or red depending on whether its trigger collider overlaps anything
 * not tagged Role, and moves its parent up or down in 2-unit steps. The trigger handlers act only
 * while UiManager is in build mode, and only for the preview whose ObjectControl is the selected
 * or current object. Overlap state lives in isOK and end: entering or staying sets red and records
 * the other collider's tag, and leaving a collider with that same tag restores green. OpenColor
 * re-applies the color from isOK.
 */
using UnityEngine;

public class BuildingSize : MonoBehaviour
{
    private RaycastHit hit;
    private Color isB;
    private Color isR;
    private Vector3 BoxV3;
    public GameObject ObjectControl;

    /// <summary>
    /// Tag of the collider that last turned the preview red; only leaving a collider with this tag
    /// clears the overlap.
    /// </summary>
    public string end;
    public GameObject ter;   
    /// <summary>
    /// True while no overlap is recorded; it starts true in Start and is read by OpenColor.
    /// </summary>
    public bool isOK;

    void Start()
    {
        isB = new Color(0, 0.7f, 0.0f, 0.9f);
        isR = new Color(0.7f, 0, 0.0f, 0.9f);
        isOK = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (!UiManager._Instance.isBuild)
            return;

        // Previews other than the selected or current object ignore collisions, so here their
        // color and isOK stay as they are.
        if (ObjectControl != UiManager._Instance.OptForObject && ObjectControl != UiManager._Instance.AtPresentObj)  
            return;
        if (other != null && other.tag != "Role")
        {
            this.gameObject.GetComponent<Renderer>().material.color = isR;
            isOK = false;
            end = other.tag;
        }
    }
    /// <summary>
    /// Re-marking on every physics step matters when several colliders overlap: after leaving one
    /// resets the preview to green, a remaining overlap turns it red again on the next step.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (!UiManager._Instance.isBuild)
            return;

        if (ObjectControl != UiManager._Instance.OptForObject && ObjectControl != UiManager._Instance.AtPresentObj)
        {
            return;
        }
        if (other != null && other.tag != "Role")
        {
            this.gameObject.GetComponent<Renderer>().material.color = isR;
            isOK = false;
            end = other.tag;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (!UiManager._Instance.isBuild)
            return;

        if (ObjectControl != UiManager._Instance.OptForObject && ObjectControl != UiManager._Instance.AtPresentObj)
            return;

        if (end != null && other.tag == end && other.tag != "Role")
        {
            this.gameObject.GetComponent<Renderer>().material.color = isB;
            isOK = true;
            end = null;
        }
    }
    public void Object_Up(GameObject other)
    { 
        if (UiManager._Instance.OptForObject != null)      
        {
            if (ObjectControl != UiManager._Instance.OptForObject) 
                return;
            if (other.tag != "BeiJiChuan" && other.gameObject != ObjectControl.gameObject)
            {
                if (other.tag == "Role" || other.tag == "Enemy" || other.tag == "Source" || other.tag == "Player")
                    return;
                float others = other.gameObject.transform.parent.localPosition.y;
                float parents = this.transform.parent.localPosition.y;
                if (other.tag == "Cover") 
                {  
                    // Snaps the parent to 2 units above the cover's parent, e.g. a cover parent at
                    // y 4 puts this parent at y 6.
                    this.transform.parent.position = new Vector3(this.transform.parent.position.x, other.transform.parent.position.y + 2f, this.transform.parent.position.z);
                    return;
                }
                else
                {
                    // Other objects lift the preview only if their ObjectControlManager has type 4
                    // and a Category from 101 to 150, e.g. 120 qualifies and 151 does not.
                    if (other.tag == "Player") { }
                    else if (other.GetComponent<ObjectControlManager>().type == 4 && other.GetComponent<ObjectControlManager>().Category <= 150 && other.GetComponent<ObjectControlManager>().Category >= 101)
                        this.transform.parent.position = new Vector3(this.transform.parent.position.x, other.transform.parent.position.y + 2f, this.transform.parent.position.z);
                }
            }
        }
    }
    public void Object_Down(GameObject other)
    {
        if (UiManager._Instance.OptForObject != null)
        {
            if (ObjectControl != UiManager._Instance.OptForObject)
                return;
            if (other.tag != "BeiJiChuan" && other.gameObject != ObjectControl.gameObject && other.tag != "Role" && other.tag != "Enemy" && other.tag != "Source")
            { 
                if (other.tag == "Cover")       
                {
                    // Lowering happens only from y 2 or more, so a parent at y 3 goes to 1 while
                    // one at 1.5 stays put.
                    if (this.transform.parent.position.y >= 2f)
                    {
                        this.transform.parent.position = new Vector3(this.transform.parent.position.x, this.transform.parent.position.y - 2f, this.transform.parent.position.z);
                        return;
                    }
                }
                else
                {
                    Debug.Log(other.tag);
                    Debug.Log(other.name);
                    if (this.transform.parent.position.y >= 2f)
                        this.transform.parent.position = new Vector3(this.transform.parent.position.x, this.transform.parent.position.y - 2f, this.transform.parent.position.z);
                }
            }
        }
    }
    public void OpenColor()
    {
        if (isOK)
        {
            this.gameObject.GetComponent<Renderer>().material.color = isB;
        }
        else
        {
            this.gameObject.GetComponent<Renderer>().material.color = isR;
        }
    }
}
