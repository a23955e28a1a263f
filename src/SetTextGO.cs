/*
 * A floating pooled label. Enabling fades its sprite and Text in, and SetInforText shows the text
 * and starts a life timer. After TimeLife seconds both fade out over 1.5 s, and the object returns
 * to the BonuesGold pool 1.8 s after that.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Dev90Lib.Observer;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Plugins.Core;
public class SetTextGO : MonoBehaviour
{
    public Text txtInfor;
    private Image temp;
    public float TimeLife;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnEnable()
    {
        SetFadeImage(1f, 0.1f);
    }
    public void SetInforText(string _infor)
    {

        txtInfor.text = string.Empty + _infor;
        StartCoroutine(DelayTimeLife());
       
        
    }
    IEnumerator DelayTimeLife() {
        yield return new WaitForSeconds(TimeLife);
        SetFadeImage(0f, 1.5f);
        StartCoroutine(DestroyGold());

    }
    IEnumerator DestroyGold() {
        yield return new WaitForSeconds(1.8f);
        PoolSpawn.Instance.DeSpawn(PoolType.BonuesGold, gameObject);
    }


    void SetFadeImage(float _alpha, float _time) {
        // Needs a SpriteRenderer on the same object; both fades start together with the same alpha
        // and duration.
        SpriteRenderer image = transform.GetComponent<SpriteRenderer>();
        image.DOFade(_alpha, _time).Play();
        txtInfor.DOFade(_alpha, _time).Play();
    }
}
