/*
 * Despawns this object back to the pool timeDestroy seconds after each enable, and disabling it
 * cancels the pending timer.
 */
using UnityEngine;

using System.Collections;

public class Explosion: Rooster.MonoBase {
    public float timeDestroy;

    private void OnEnable() {
        StartCoroutine("DestroyExplosion");
    }

    private void OnDisable() {
        StopAllCoroutines();
    }

    private IEnumerator DestroyExplosion() {
        yield return new WaitForSeconds(timeDestroy);
        Rooster.PoolUtils.Despawn(trans);
    }
}
