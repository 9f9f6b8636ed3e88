using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs Tutorials in order; after the last one, scene Main.
/// </summary>
public class TutorialManager : MakedObjectSingleton<TutorialManager>
{
    public TutorialBase[] Tutorials;
    public UILabel NoticeText;
    public GameObject CompleteEffect;

    private int _curIndex = -1;

    public void Start()
    {
        // 보드의 장착 아이템과 사운드 옵션을 읽기 위해
        DataManager.Instance.Load();

        NextTutorial();
    }

    public void NextTutorial()
    {
        ++_curIndex;

        if (_curIndex >= Tutorials.Length)
        {
            SceneManager.LoadScene("Main");
            return;
        }

        Tutorials[_curIndex].TutorialStart();
    }

    public void SetNotice(string text)
    {
        NoticeText.text = text;
    }

    public void SetCompleteEffect()
    {
        CompleteEffect.SetActive(true);
    }
}
