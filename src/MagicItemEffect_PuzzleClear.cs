/*
 * Moves Icon once around a circle centred on this object. It starts at the top and passes
 * clockwise through points 45 degrees apart, then hides the icon and destroys the object a second
 * later. The radius is 3.5, or 2.5 when the board is narrower than 8 units.
 */
using UnityEngine;
using System.Collections;

public class MagicItemEffect_PuzzleClear : MagicItemEffect
{
    public SpriteRenderer Icon;

    public void Start()
    {
        PlayEffect();
    }

    public override IEnumerator PlayEffectProc()
    {
        float dist = 3.5f;

        if (MakedObjectSingleton<BoardManager>.Instance.BoardSize.x < 8.0f)
        {
            dist = 2.5f;
        }

        // The angle is measured from +y, with sin giving x and cos giving y. So 0° is (0, dist),
        // 90° is (dist, 0) and 180° is (0, -dist), which runs clockwise.
        Icon.gameObject.transform.localPosition = new Vector3(dist * Mathf.Sin((0 * 45.0f) * Mathf.Deg2Rad), dist * Mathf.Cos((0 * 45.0f) * Mathf.Deg2Rad));

        var path = new Vector3[8];
        path[0] = new Vector3(dist * Mathf.Sin((1 * 45.0f) * Mathf.Deg2Rad), dist * Mathf.Cos((1 * 45.0f) * Mathf.Deg2Rad));
        path[1] = new Vector3(dist * Mathf.Sin((2 * 45.0f) * Mathf.Deg2Rad), dist * Mathf.Cos((2 * 45.0f) * Mathf.Deg2Rad));
        path[2] = new Vector3(dist * Mathf.Sin((3 * 45.0f) * Mathf.Deg2Rad), dist * Mathf.Cos((3 * 45.0f) * Mathf.Deg2Rad));
        path[3] = new Vector3(dist * Mathf.Sin((4 * 45.0f) * Mathf.Deg2Rad), dist * Mathf.Cos((4 * 45.0f) * Mathf.Deg2Rad));
        path[4] = new Vector3(dist * Mathf.Sin((5 * 45.0f) * Mathf.Deg2Rad), dist * Mathf.Cos((5 * 45.0f) * Mathf.Deg2Rad));
        path[5] = new Vector3(dist * Mathf.Sin((6 * 45.0f) * Mathf.Deg2Rad), dist * Mathf.Cos((6 * 45.0f) * Mathf.Deg2Rad));
        path[6] = new Vector3(dist * Mathf.Sin((7 * 45.0f) * Mathf.Deg2Rad), dist * Mathf.Cos((7 * 45.0f) * Mathf.Deg2Rad));
        // The last point returns to the start at 0°, closing the loop.
        path[7] = new Vector3(dist * Mathf.Sin((0 * 45.0f) * Mathf.Deg2Rad), dist * Mathf.Cos((0 * 45.0f) * Mathf.Deg2Rad));

        // islocal keeps the path relative to the icon's parent, and the wait below matches the
        // 2-second time.
        iTween.MoveTo(Icon.gameObject, iTween.Hash("path", path, "time", 2.0f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        yield return new WaitForSeconds(2.0f);

        Icon.gameObject.SetActive(false);

        // The parent object lives one more second after the icon is hidden.
        yield return new WaitForSeconds(1.0f);
        Destroy(gameObject);
    }
}
