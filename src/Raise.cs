/*
 * On Start, marks the object as goods, sets speak to 678, and caches its great-grandparent and its
 * grandparent ObjectControlManager's Id.
 */
using UnityEngine;

public class Raise : MonoBehaviour
{
    public int Id;
    private GameObject build;
    public bool isGoods;

    public int speak;

    public int NpcID;
    private void Start()
    {
        isGoods = true;
        speak = 678;
        build = this.gameObject.transform.parent.transform.parent.transform.parent.gameObject;
        Id = this.gameObject.transform.parent.transform.parent.transform.GetComponent<ObjectControlManager>().Id;     
    }
}
