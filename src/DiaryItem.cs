/*
 * Empty component; Start does nothing, so attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
public class DiaryItem : MonoBehaviour
{
    void Start()
    {

    }

}
