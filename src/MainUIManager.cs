using UnityEngine;

/// <summary>
/// Scene Main: coin and ticket counts, the owned picture list, the item shop and the dialogs.
/// </summary>
public class MainUIManager : MakedObjectSingleton<MainUIManager>
{
    public UILabel CoinText;
    public UILabel TicketText;
    public UIReuseGrid PictureList;
    public ItemListTab ItemListTab;
    public YesNoAlertDialog AlertDialog;

    public void Start()
    {
        DataManager.Instance.Load();
        AdsManager.Instance.Init();
        SoundManager.Instance.PlayBGM(SoundManager.BGM_SOUND.BGM_MAINMENU);

        PlayerData playerData = DataManager.Instance.PlayerData;
        playerData.ChangeCoinEvent += UpdateCoin;
        playerData.ChangeTicketEvent += UpdateTicket;
        UpdateCoin();
        UpdateTicket();

        foreach (string id in playerData.HasPictures.Keys)
        {
            PictureList.AddItem(GetPictureListData(id), false);
        }
        PictureList.UpdateAllCellData();

        ItemListTab.Init();
    }

    private void UpdateCoin()
    {
        CoinText.text = DataManager.Instance.PlayerData.GetCoin().ToString();
    }

    private void UpdateTicket()
    {
        TicketText.text = DataManager.Instance.PlayerData.GetTicket().ToString();
    }

    public void AddPictureListData(string id)
    {
        PictureList.AddItem(GetPictureListData(id), true);
    }

    private PictureListItemData GetPictureListData(string id)
    {
        PictureListItemData data = new PictureListItemData();
        data.hasPictureInfo = DataManager.Instance.PlayerData.HasPictures[id];

        return data;
    }

    public void UpdateEquipItemList()
    {
        ItemListTab.UpdateList();
    }

    public void OpenAlertDialog(string text)
    {
        AlertDialog.Open(text, null, null);
    }

    public void OpenYesNoDlg(string text, EventDelegate yesDelegate, EventDelegate noDelegate)
    {
        AlertDialog.Open(text, yesDelegate, noDelegate);
    }
}
