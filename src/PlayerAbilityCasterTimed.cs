using System.Collections;
using UnityEngine;

/// <summary>
/// Casts on the hero it sits on: onStart at once, onEnd when the duration has passed, both with the
/// hero's position at that moment.
/// </summary>
public class PlayerAbilityCasterTimed : PlayerAbilityCaster
{
    public override event OnStart onStart;
    public override event OnEnd onEnd;

    public void Cast(float duration)
    {
        if (onStart != null)
        {
            onStart(transform.position);
        }

        StartCoroutine(EndCast(duration));
    }

    private IEnumerator EndCast(float duration)
    {
        yield return new WaitForSeconds(duration);

        if (onEnd != null)
        {
            onEnd(transform.position);
        }
    }
}
