/*
 * Plain data holder: integer ObjectId, string SceneryId, and integer Max and Min fields.
 */
using UnityEngine;

public class Scenery {
    public int ObjectId;
    public string SceneryId;
    public int Max ;
    public int Min;
}
