/*
 * Holds the player's saved state: owned pictures with their piece progress, equip and ad timing
 * info, and counters for coins, tickets and two magic items. Save stores the object itself with
 * ES3 under "PlayerData". Each counter lives under its own ES3 key and is read and written
 * directly on every call, so counters do not depend on Save. Methods that change pictures or
 * equipment call Save themselves, and coin and ticket changes raise events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    // 보유 재화 정보
    public PlayerEquipInfo EquipInfo;
    public PlayerTimeInfo TimeInfo;

    /// <summary>
    /// Keyed by picture id. Entries are created by AddPicture or PurchaseCustomPicture.
    /// </summary>
    [SerializeField]
    // 보유한 그림 데이터
    public Dictionary<string, HasPictureInfo> HasPictures = new Dictionary<string, HasPictureInfo>();
    
    public delegate void OnChangeCoin();
    public event OnChangeCoin ChangeCoinEvent;

    public delegate void OnChangeTicket();
    public event OnChangeTicket ChangeTicketEvent;

    public PlayerData()
    { }

    public void Save()
    {
        ES3.Save<PlayerData>("PlayerData", this);
    }

    public static PlayerData Load()
    {
        if (ES3.KeyExists("PlayerData"))
        {
            var pd = ES3.Load<PlayerData>("PlayerData");
            // A stored object that lacks equip or time info is given defaults, so later calls can
            // use them without null checks.
            if (pd.EquipInfo == null)
            {
                pd.EquipInfo = PlayerEquipInfo.GetDefaultInfo();
            }

            if (pd.TimeInfo == null)
            {
                pd.TimeInfo = PlayerTimeInfo.GetDefaultInfo();
            }

            return pd;
        }
        else
        {
            PlayerData pd = new PlayerData();
            // A new player starts with 0 coins added, 5 tickets, 10 protect items and 5 puzzle
            // clear items. These amounts are added to whatever the counter keys already hold.
            pd.IncreaseCoin(0);
            pd.IncreaseTicket(5);
            pd.IncreaseMagicItem_Protect(10);
            pd.IncreaseMagicItem_PuzzleClear(5);
            pd.EquipInfo = PlayerEquipInfo.GetDefaultInfo();
            pd.TimeInfo = PlayerTimeInfo.GetDefaultInfo();
            pd.Save();
            return pd;
        }
    }

    public int GetCoin()
    {
        // A missing key reads as 0.
        return ES3.Load("Coin", 0);
    }

    public int GetTicket()
    {
        return ES3.Load("Ticket", 0);
    }

    public int GetMagicItem_PuzzleClear()
    {
        return ES3.Load("MagicItem_PuzzleClear", 0);
    }

    public int GetMagicItem_Protect()
    {
        return ES3.Load("MagicItem_Protect", 0);
    }
    
    public void AddPicture(string id)
    {
        HasPictureInfo info = new HasPictureInfo(id);

        // Add throws if the id is already owned.
        HasPictures.Add(info.Id, info);
        
        Save();
    }

    public void IncreaseCoin(int coin)
    {
        int curCoin = GetCoin();

        // A positive amount is ignored once the stored value reaches int.MaxValue.
        if (curCoin >= int.MaxValue && coin > 0)
            return;

        curCoin += coin;

        // A negative amount spends, and any result below zero is stored as 0. For example, 3 coins
        // minus 5 leaves 0.
        if (curCoin < 0) curCoin = 0;
        
        ES3.Save<int>("Coin", curCoin);

        // The event is raised after the new value is saved, so handlers that call GetCoin see it.
        ChangeCoinEvent?.Invoke();
    }

    public void IncreaseTicket(int cnt)
    {
        int curCnt = GetTicket();

        if (curCnt >= int.MaxValue && cnt > 0) return;

        curCnt += cnt;

        if (curCnt < 0) curCnt = 0;
        
        ES3.Save<int>("Ticket", curCnt);

        ChangeTicketEvent?.Invoke();
    }

    public void IncreaseMagicItem_PuzzleClear(int cnt)
    {
        int curCnt = GetMagicItem_PuzzleClear();

        if (curCnt >= int.MaxValue && cnt > 0) return;

        curCnt += cnt;

        if (curCnt < 0) curCnt = 0;

        // Magic item counts raise no event.
        ES3.Save<int>("MagicItem_PuzzleClear", curCnt);
    }

    public void IncreaseMagicItem_Protect(int cnt)
    {
        int curCnt = GetMagicItem_Protect();

        if (curCnt >= int.MaxValue && cnt > 0) return;

        curCnt += cnt;

        if (curCnt < 0) curCnt = 0;

        ES3.Save<int>("MagicItem_Protect", curCnt);
    }

    public void EquipItem(EquipItemData.EquipType type, string id)
    {
        EquipInfo.Equip(type, id);
        
        Save();
    }

    public string GetCurEquip(EquipItemData.EquipType type)
    {
        return EquipInfo.GetCurEquip(type);
    }

    /// <summary>
    /// 장착 아이템 구매
    /// </summary>
    public void PurchaseEquipItem(EquipItemData.EquipType type, string id)
    {
        var itemData = DataManager.Instance.GetEquipItemData(type, id);

        // An unknown id is ignored, with no sound and no charge.
        if (itemData == null) return;

        SoundManager.Instance.PlaySound(SoundManager.SFX_SOUND.SFX_PURCHASE);

        // The balance is not checked first; the clamp in IncreaseCoin stops it at 0.
        IncreaseCoin(-itemData.PriceCoin);

        // This changes ownership in EquipInfo only. The player object is written at the next Save
        // call, for example from EquipItem.
        EquipInfo.AddEquipItem(type, id);
    }

    /// <summary>
    /// 장착 아이템 소유 유무
    /// </summary>
    public bool HasEquipItem(EquipItemData.EquipType type, string id)
    {
        return EquipInfo.HasEquipItem(type, id);
    }

    /// <summary>
    /// 가챠 구매
    /// </summary>
    public void PurchaseGatcha(string pictureId)
    {
        // 문제가있을시 복구
        IncreaseTicket(-1);
        // Costs one ticket per draw. AddPicture then throws on an id the player already owns and
        // saves the player object.
        AddPicture(pictureId);
    }

    /// <summary>
    /// 커스텀 그림 추가
    /// </summary>
    public void PurchaseCustomPicture(string id)
    {
        // 문제가있을시 복구
        IncreaseCoin(-Constants.AddCustomPicturePriceCoin);
        IncreaseTicket(-Constants.AddCustomPicturePriceTicket);

        HasPictureInfo info = new HasPictureInfo(id);
        // Works like AddPicture, except that coins and tickets are charged first.
        HasPictures.Add(info.Id, info);

        Save();
    }

    public bool CheckEnoughCustomPictureCoin()
    {
        return GetCoin() >= Constants.AddCustomPicturePriceCoin;
    }

    public bool CheckEnoughCustomPictureTicket()
    {
        return GetTicket() >= Constants.AddCustomPicturePriceTicket;
    }

    /// <summary>
    /// 조각 완료
    /// </summary>
    public void CompletePiece(string pictureId, GridPoint piece, BoardResultGrade.Grade grade)
    {
        if(!HasPictures.ContainsKey(pictureId))
        {
            Debug.Log("PlayerData - CompletePiece - Not Found Picture");
            return;
        }

        // GetPictureData throws for an id DataManager does not know, before the bounds check runs.
        if(!DataManager.Instance.GetPictureData(pictureId).IsValidPiece(piece))
        {
            Debug.Log("PlayerData - CompletePiece - Invalid GridPoint");
            return;
        }

        HasPictureInfo pieceInfo = HasPictures[pictureId];
        // Add throws if the piece was already completed. The grade is stored as its int value for
        // GetCompleteScore.
        pieceInfo.ClearPieces.Add(piece, (int)grade);

        Save();
    }

    public void ResetPicture(string pictureId)
    {
        if (!HasPictures.ContainsKey(pictureId))
        {
            Debug.Log("PlayerData - ResetPicture - Not Found Picture");
            return;
        }

        HasPictureInfo pieceInfo = HasPictures[pictureId];
        // Clears the completed pieces but leaves IsCleared as it was.
        pieceInfo.ClearPieces.Clear();

        Save();
    }

    public void ClearPicture(string pictureId)
    {
        if (!HasPictures.ContainsKey(pictureId))
        {
            Debug.Log("PlayerData - ClearPicture - Not Found Picture");
            return;
        }

        HasPictureInfo pieceInfo = HasPictures[pictureId];
        pieceInfo.IsCleared = true;

        Save();
    }

    public bool IsClearPicture(string pictureId)
    {
        if (!HasPictures.ContainsKey(pictureId))
        {
            Debug.Log("PlayerData - IsClearPicture - Not Found Picture");
            // An unknown picture counts as not cleared.
            return false;
        }

        HasPictureInfo pieceInfo = HasPictures[pictureId];
        return pieceInfo.IsCleared;
    }

    public void UpdateMagicItemVideoAdsTime()
    {
        TimeInfo.UpdateMagicItemVideoAdsTime();
        // The new timestamp is persisted together with the player object.
        Save();
    }

    public bool IsShowableMagicItemVideoAds(out TimeSpan remainTime)
    {
        return TimeInfo.IsShowableMagicItemVideoAds(out remainTime);
    }
}
