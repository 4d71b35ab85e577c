using UnityEngine;

public class RandomMapMaker : MonoBehaviour
{
    //box size
    public float _width;
    public float _depth;
    public float _maxHeight;
    //box origin
    public float _originX;
    public float _originY;
    public float _originZ;
    //footprint of one object
    public float _AreaX;
    public float _AreaY;
    //the slot's map id
    public int id;
    //worldnpc id of the objects scattered
    public int GameObjectId;
    //map id
    public int MapId;

    /// <summary>
    /// Scatters GameObjectId over the box: each footprint cell gets one with a chance of 1 in 4.
    /// </summary>
    public void Init()
    {
        float stepX = Mathf.Max(_AreaX, 1);
        float stepZ = Mathf.Max(_AreaY, 1);
        for (float x = stepX / 2; x < _width; x += stepX)
        {
            for (float z = stepZ / 2; z < _depth; z += stepZ)
            {
                if (Random.Range(0, 4) != 0)
                {
                    continue;
                }
                Vector3 v = new Vector3(_originX + x, _originY, _originZ + z);
                Tools.GenerateTWO(MapId, GameObjectId, v, 0, Random.Range(0, 360), 0, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);
            }
        }
    }
}
