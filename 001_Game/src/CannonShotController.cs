/*
 * Runs a cannon shot for one clone side as a coroutine on this singleton. A random area effect
 * starts, a short delay later the kill rule damages on behalf of that side, and IsDuringShot stays
 * true until a further wait ends. The effect runs on its own coroutine, so its duration does not
 * depend on the shot's.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Scripts.Clone;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common.Singleton;
using UnityEngine;

public partial class CannonShotController : Singleton<CannonShotController>
{
    [SerializeField] private float _aoeEffectDelay = 0.25f;
    [SerializeField] private float _shotAfterEffectDelay = 3f;

    [SerializeField] private List<AoeEffectData> _aoeDatas;
    private AllKillByCannonRule _damageRule = new AllKillByCannonRule();

    public bool IsDuringShot { get; private set; }

    public Coroutine Play(CloneSide from)
    {
        return StartCoroutine(Shot(from));
    }

    private IEnumerator Shot(CloneSide from)
    {
        IsDuringShot = true;
        PlayAoeEffect();
        yield return new WaitForSeconds(_aoeEffectDelay);
        _damageRule.Damage(new DamageInfo { FromSide = from });
        yield return new WaitForSeconds(_shotAfterEffectDelay);
        IsDuringShot = false;
    }

    private void PlayAoeEffect() 
    {
        if (_aoeDatas == null || _aoeDatas.Count == 0) return;
        
        // The integer overload of Random.Range excludes its upper bound, so the index runs from 0
        // to Count - 1.
        var effectData = _aoeDatas[Random.Range(0, _aoeDatas.Count)];
        StartCoroutine(SpawnEffect(effectData));
    }

    private IEnumerator SpawnEffect(AoeEffectData data)
    {
        data.Show();
        yield return new WaitForSeconds(data.Duration);
        data.Hide();
    }
}
