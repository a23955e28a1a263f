/*
 * Fires a repeating four-way volley. Update counts tempTimeShoot down, shows the warning effect
 * and pauses the DOTween animation. DelayWarning then waits timeWarning seconds, hides the
 * warning, spawns one pooled bullet toward each of Pos1 to Pos4, and resumes the animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrapCanon : MonoBehaviour {
    public GameObject efWarning;
    public Transform Pos1;
    public Transform Pos2;
    public Transform Pos3;
    public Transform Pos4;

    public float timeWarning;
    public float timeShoot;
    /// <summary>
    /// Starts at zero, so the first warning fires on the first frame.
    /// </summary>
    private float tempTimeShoot;

    DG.Tweening.DOTweenAnimation anim;
    private bool isShoot = true;
    void Start() {
        anim = GetComponent<DG.Tweening.DOTweenAnimation>();
    }
    void Update() {
        tempTimeShoot -= Time.deltaTime;
        if (tempTimeShoot < 0) {
            efWarning.SetActive(true);
            tempTimeShoot = timeShoot;
            StartCoroutine(DelayWarning());
            // Adds up to 0.1 s of random jitter either way to the next interval.
            tempTimeShoot = timeShoot + Random.Range(-0.1f, 0.1f);
            anim.DOPause();
        }
    }

    void Shoot() {
        AddBullet(Pos1);
        AddBullet(Pos2);
        AddBullet(Pos3);
        AddBullet(Pos4);
    }

    public void Warning() {
        efWarning.SetActive(true);
    }

    public void AddBullet(Transform _EndPos) {
        GameObject obj = PoolSpawn.Instance.Spawn(PoolType.BulletTrap);
        // Each bullet starts at the cannon and is aimed at the given target transform.
        obj.transform.position = transform.position;
        BulletTrap bullet = obj.GetComponent<BulletTrap>();
        bullet.SetInforBullet(10, _EndPos);
    }

    IEnumerator DelayWarning() {
        yield return new WaitForSeconds(timeWarning);
        efWarning.SetActive(false);
        Shoot();
        anim.DOPlay();
    }
}
