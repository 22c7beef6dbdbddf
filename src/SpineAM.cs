/*
 * An inspector-editable Spine animation name with a playback speed that defaults to 1.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using Spine.Unity.Examples;
[System.Serializable]
public class SpineAM  {
    [SpineAnimation("","")]
    public string name;
    public float speed =1;
}
