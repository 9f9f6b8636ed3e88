/*
 * Drops a number of pooled coin objects, chosen by grade, from the top of the view at random
 * horizontal positions, plays a coin sound, and hides them again after a second. Init must run
 * first, because it builds the pool of MaxCoinCnt inactive children and caches the main camera,
 * and EffectProc uses both. Each Set call starts its own coroutine. Overlapping calls reuse the
 * same pool slots from index zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoinDropEffect : MonoBehaviour
{
    public GameObject CoinPrefab;
    protected GameObject[] _coinObjArr;
    protected Camera _mainCamera;
    public int MaxCoinCnt = 25;
    public int MinCoinCnt = 5;

    public void Init()
    {
        // Pool size is fixed here, so changing MaxCoinCnt after Init does not resize it and can
        // make EffectProc index past the array.
        _coinObjArr = new GameObject[MaxCoinCnt];

        for (int i = 0; i < MaxCoinCnt; ++i)
        {
            _coinObjArr[i] = Instantiate(CoinPrefab) as GameObject;
            _coinObjArr[i].transform.SetParent(this.transform);
            _coinObjArr[i].SetActive(false);
        }

        _mainCamera = Camera.main;
    }

    public void Set(BoardResultGrade.Grade grade)
    {
        StartCoroutine("EffectProc", grade);
    }

    public IEnumerator EffectProc(BoardResultGrade.Grade grade)
    {
        switch (grade)
        {
            case BoardResultGrade.Grade.C:
                MakedObjectSingleton_DontDestroy<SoundManager>.Instance.PlaySound(SoundManager.SFX_SOUND.SFX_COIN_3);
                break;
            case BoardResultGrade.Grade.A:
                MakedObjectSingleton_DontDestroy<SoundManager>.Instance.PlaySound(SoundManager.SFX_SOUND.SFX_COIN_3);
                break;
            case BoardResultGrade.Grade.B:
                MakedObjectSingleton_DontDestroy<SoundManager>.Instance.PlaySound(SoundManager.SFX_SOUND.SFX_COIN_3);
                break;
            case BoardResultGrade.Grade.S:
                MakedObjectSingleton_DontDestroy<SoundManager>.Instance.PlaySound(SoundManager.SFX_SOUND.SFX_COIN_2);
                break;
        }

        // Coins are placed in this object's local space at y equal to half the orthographic view
        // height.
        float startPosY = _mainCamera.orthographicSize;
        int dropCoinCnt = 0;
        if (grade == BoardResultGrade.Grade.S)
        {
            dropCoinCnt = MaxCoinCnt;
        }
        else
        {
            // For grades other than S, t is the grade's integer value divided by 2, which
            // Mathf.Lerp clamps to 0..1. With the defaults, the upper bound is 25/2 = 12 by
            // integer division, so a value of 1 gives Lerp(5, 12, 0.5) = 8.5, truncated to 8.
            dropCoinCnt = (int)Mathf.Lerp(MinCoinCnt, MaxCoinCnt / 2, (int)grade / 2.0f);
        }

        for (int i = 0; i < dropCoinCnt; ++i)
        {
            // X spans the full visible width, from -orthographicSize*aspect to
            // +orthographicSize*aspect.
            float startPosX = Random.Range(-_mainCamera.orthographicSize * _mainCamera.aspect, _mainCamera.orthographicSize * _mainCamera.aspect);
            _coinObjArr[i].transform.localPosition = new Vector3(startPosX, startPosY);
            _coinObjArr[i].SetActive(true);

            yield return new WaitForSeconds(Random.Range(0.0f, 0.01f));
        }

        // Only the coins activated in this run are hidden, after a one-second pause.
        yield return new WaitForSeconds(1.0f);

        for (int i = 0; i < dropCoinCnt; ++i)
        {
            _coinObjArr[i].SetActive(false);
        }
    }
}
