/*
 * Scene type with no behaviour beyond the layer stack it inherits.
 */
using UnityEngine;

public class SceneRaceStart : SceneBase {

}
