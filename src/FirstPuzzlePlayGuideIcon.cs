/*
 * Hides this guide icon at Start once the FirstPuzzlePlay key exists, which
 * PictureListItem.StartPuzzle writes. Otherwise its sprite stays off until the static IsShow flag
 * turns true, and then Update shows it.
 */
using UnityEngine;

// 첫 퍼즐 플레이어를 위한 조각 보드 클릭 암시 아이콘.
public class FirstPuzzlePlayGuideIcon : MonoBehaviour
{
    public static bool IsShow = false;

    UISprite _sprite;

	void Start ()
    {
        if(PlayerPrefs.HasKey("FirstPuzzlePlay"))
        {
            Off();
        }

        _sprite = GetComponent<UISprite>();
        _sprite.enabled = false;
	}

    public void Update()
    {
        if(IsShow && !_sprite.enabled)
        {
            _sprite.enabled = true;
        }
    }

    public void Off()
    {
        gameObject.SetActive(false);
    }
}
