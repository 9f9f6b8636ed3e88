/*
 * Draws one equip-item cell in a reusable scroll list and handles taps on it. UpdateData fills in
 * the price, the sprite and the equipped and owned state from the player data. A tap equips an
 * owned item. For an unowned item it first checks coins, then asks for confirmation before
 * PurchaseItem buys and equips it. After any change, MainUIManager.UpdateEquipItemList is asked to
 * refresh the list.
 */
using UnityEngine;

public class ItemListItem : UIReuseScrollViewCell
{
    public UILabel PriceText;
    public UISprite ItemSprite;
    public GameObject EquipState;
    public GameObject UnEquipState;

    /// <summary>
    /// Set by UpdateData, and the click handlers read it, so a cell must be filled before it is
    /// tapped.
    /// </summary>
    EquipItemData _itemData;

    public override void UpdateData(IReuseCellData CellData)
    {
        // CellData is expected to be an ItemListItemData, and any other type leaves data null.
        ItemListItemData data = CellData as ItemListItemData;

        _itemData = data.ItemData;

        PriceText.text = _itemData.PriceCoin.ToString();
        ItemSprite.spriteName = _itemData.Id;

        // 장착상태 표시.
        if (SimpleSingleton<DataManager>.Instance.PlayerData.GetCurEquip(_itemData.Type) == _itemData.Id)
        {
            EquipState.SetActive(true);
            UnEquipState.SetActive(false);
        }
        else
        {
            EquipState.SetActive(false);
            UnEquipState.SetActive(true);
        }


        // Items the player does not own are tinted black and show their price, and owned ones drop
        // the price label.
        if(SimpleSingleton<DataManager>.Instance.PlayerData.HasEquipItem(_itemData.Type, _itemData.Id))
        {
            ItemSprite.color = Color.white;
            PriceText.gameObject.SetActive(false);
        }
        else
        {
            ItemSprite.color = Color.black;
            PriceText.gameObject.SetActive(true);
        }
    }

    public void OnClickItem()
    {
        if (SimpleSingleton<DataManager>.Instance.PlayerData.HasEquipItem(_itemData.Type, _itemData.Id))
        {
            SimpleSingleton<DataManager>.Instance.PlayerData.EquipItem(_itemData.Type, _itemData.Id);
            MakedObjectSingleton<MainUIManager>.Instance.UpdateEquipItemList();
        }
        else
        {
            // A price equal to the coin count is allowed, e.g. 100 coins can buy a 100-coin item.
            if(_itemData.PriceCoin > SimpleSingleton<DataManager>.Instance.PlayerData.GetCoin())
            {
                MakedObjectSingleton<MainUIManager>.Instance.OpenAlertDialog(SA.GoogleDoc.Localization.GetLocalizedString("not_enough_coin"));
                return;
            }
            // The confirm callback is bound by method name, so renaming PurchaseItem breaks it.
            MakedObjectSingleton<MainUIManager>.Instance.OpenYesNoDlg(SA.GoogleDoc.Localization.GetLocalizedString("ask_item_buy"), new EventDelegate(this, "PurchaseItem"), null);
        }
    }

    public void PurchaseItem()
    {
        SimpleSingleton<DataManager>.Instance.PlayerData.PurchaseEquipItem(_itemData.Type, _itemData.Id);

        // 코인 구입하고 바로 껴주자.
        SimpleSingleton<DataManager>.Instance.PlayerData.EquipItem(_itemData.Type, _itemData.Id);

        MakedObjectSingleton<MainUIManager>.Instance.UpdateEquipItemList();
    }
}
