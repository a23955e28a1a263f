using UnityEngine;

/// <summary>
/// The dash dragon on the ninja's SkillSpeedCollider. Like the ninja, it faces left with a
/// positive x scale in the world and right with a negative one.
/// </summary>
public class DragonSpeed : MonoBehaviour
{
    public void FlyLeft(bool isLeft)
    {
        Vector3 scale = transform.localScale;
        bool parentFlipped = transform.parent != null && transform.parent.lossyScale.x < 0;
        scale.x = Mathf.Abs(scale.x) * (isLeft != parentFlipped ? 1 : -1);
        transform.localScale = scale;
    }
}
