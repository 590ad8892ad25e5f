/*
 * Drives a popup that offers one of five power-ups either free or at a discounted coin or diamond
 * price. UpdateBonusPowerUp maps the power-up name to an index from 0 to 4 and records the
 * currency and price. It then calls SetPowerUp, which shows the matching panel and price display.
 * GetFree or GetDiscount then raise a force-open flag for that index on the shared power-up
 * controller and close the popup through the game controller, while RejectDiscount only logs and
 * closes. The index field carries the choice from UpdateBonusPowerUp to these handlers, so
 * UpdateBonusPowerUp must run first; until then index is -1 and the handlers just log an error.
 */
using System;
using Dravetia;
using UnityEngine;

public class FreePowerUpController : MonoBehaviour
{
    public GameObject panel1;

    public GameObject panel2;

    public GameObject panel3;

    public GameObject panel4;

    public GameObject panel5;

    public GameObject freePanel;

    public GameObject discountPanel;

    public GameObject priceLabel;

    public GameObject diamondIcon;

    public GameObject coinIcon;

    /// <summary>
    /// -1 means no power-up is selected; GetFree, GetDiscount and CanShowPanel all switch on this
    /// value.
    /// </summary>
    private int index = -1;

    private string boosterName;

    private bool _isCoin;

    private int _price;

    public bool isCoin
    {
        get
        {
            return this._isCoin;
        }
    }

    public int price
    {
        get
        {
            return this._price;
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void UpdateBonusPowerUp(string powerUpName, string type, string itemPrice)
    {
        this.boosterName = powerUpName;
        // Unknown names leave index at -1, so SetPowerUp still updates the price display but logs
        // an index error instead of showing a panel.
        switch (powerUpName)
        {
            case "powerup_hint":
                this.index = 0;
                break;
            case "powerup_extratime":
                this.index = 1;
                break;
            case "powerup_fevertime":
                this.index = 2;
                break;
            case "powerup_double":
                this.index = 3;
                break;
            case "powerup_claws":
                this.index = 4;
                break;
            default:
                this.index = -1;
                Debug.LogError("UpdateBonusPowerUp: powerUpName miss-match.");
                break;
        }
        // Any type other than exactly "diamond", including null or a misspelling, is treated as
        // coin.
        if (type == "diamond")
        {
            this._isCoin = false;
        }
        else
        {
            this._isCoin = true;
        }
        // int.Parse throws on null, non-numeric or out-of-range text, and then SetPowerUp is never
        // reached, leaving the popup showing its previous state.
        this._price = int.Parse(itemPrice);
        this.SetPowerUp(this.index, this.isCoin, this.price);
    }

    public void SetPowerUp(int itemIndex, bool isCoinType, int itemPrice)
    {
        // A price of zero or less shows the free panel; only a positive price shows the discount
        // panel with its currency icon and label.
        if (itemPrice > 0)
        {
            if (isCoinType)
            {
                NGUITools.SetActive(this.coinIcon, true);
                NGUITools.SetActive(this.diamondIcon, false);
            }
            else
            {
                NGUITools.SetActive(this.coinIcon, false);
                NGUITools.SetActive(this.diamondIcon, true);
            }
            // Uses group separators, so 1500 becomes "1,500" under a culture that groups with
            // commas.
            this.priceLabel.GetComponent<UILabel>().text = itemPrice.ToString("###,###0");
            NGUITools.SetActive(this.freePanel, false);
            NGUITools.SetActive(this.discountPanel, true);
        }
        else
        {
            NGUITools.SetActive(this.freePanel, true);
            NGUITools.SetActive(this.discountPanel, false);
        }
        // Exactly one of the five panels is activated; an out-of-range index leaves all panels as
        // they were.
        switch (itemIndex)
        {
            case 0:
                NGUITools.SetActive(this.panel1, true);
                NGUITools.SetActive(this.panel2, false);
                NGUITools.SetActive(this.panel3, false);
                NGUITools.SetActive(this.panel4, false);
                NGUITools.SetActive(this.panel5, false);
                break;
            case 1:
                NGUITools.SetActive(this.panel1, false);
                NGUITools.SetActive(this.panel2, true);
                NGUITools.SetActive(this.panel3, false);
                NGUITools.SetActive(this.panel4, false);
                NGUITools.SetActive(this.panel5, false);
                break;
            case 2:
                NGUITools.SetActive(this.panel1, false);
                NGUITools.SetActive(this.panel2, false);
                NGUITools.SetActive(this.panel3, true);
                NGUITools.SetActive(this.panel4, false);
                NGUITools.SetActive(this.panel5, false);
                break;
            case 3:
                NGUITools.SetActive(this.panel1, false);
                NGUITools.SetActive(this.panel2, false);
                NGUITools.SetActive(this.panel3, false);
                NGUITools.SetActive(this.panel4, true);
                NGUITools.SetActive(this.panel5, false);
                break;
            case 4:
                NGUITools.SetActive(this.panel1, false);
                NGUITools.SetActive(this.panel2, false);
                NGUITools.SetActive(this.panel3, false);
                NGUITools.SetActive(this.panel4, false);
                NGUITools.SetActive(this.panel5, true);
                break;
            default:
                Debug.LogError("FreePowerUp: Index out of range.");
                break;
        }
    }

    /// <summary>
    /// Grants the selected power-up without charging; only the extra-time case also calls
    /// gameTimer.SetGameTime.
    /// </summary>
    public void GetFree()
    {
        switch (this.index)
        {
            case 0:
                GemStatic.powerUpController.forceOpenHint = true;
                break;
            case 1:
                GemStatic.powerUpController.forceOpenTime = true;
                GemStatic.gameTimer.SetGameTime();
                break;
            case 2:
                GemStatic.powerUpController.forceOpenFeverTime = true;
                break;
            case 3:
                GemStatic.powerUpController.forceOpenDoubleColorBomb = true;
                break;
            case 4:
                GemStatic.powerUpController.forceOpenFrenzy = true;
                break;
            default:
                Debug.LogError("FreePowerUp: Index out of range.");
                break;
        }
        this.ClosePanel();
    }

    /// <summary>
    /// Only one of coin or diamond is nonzero. For example, a coin price of 50 gives coin 50 and
    /// diamond 0, so the diamond check passes trivially with 0.
    /// </summary>
    public void GetDiscount()
    {
        int coin = 0;
        int diamond = 0;
        if (this.isCoin)
        {
            coin = this.price;
        }
        else
        {
            diamond = this.price;
        }
        if (GemStatic.playerProfile.CanUseCoin(coin) && GemStatic.playerProfile.CanUseDiamond(diamond))
        {
            // The server request carries negative deltas. The local balance is deducted and the
            // power-up granted right away, without waiting for OnGetDiscount, which only logs the
            // outcome.
            Socket.RequestGetReward(0, -coin, -diamond, new Socket.SocketCallback(this.OnGetDiscount));
            GemStatic.playerProfile.UseCoin(coin);
            GemStatic.playerProfile.UseDiamond(diamond);
            GemStatic.playerProfile.ResetChangeCoin();
            GemStatic.playerProfile.ResetChangeDiamond();
            switch (this.index)
            {
                case 0:
                    GemStatic.powerUpController.forceOpenHint = true;
                    break;
                case 1:
                    GemStatic.powerUpController.forceOpenTime = true;
                    GemStatic.gameTimer.SetGameTime();
                    break;
                case 2:
                    GemStatic.powerUpController.forceOpenFeverTime = true;
                    break;
                case 3:
                    GemStatic.powerUpController.forceOpenDoubleColorBomb = true;
                    break;
                case 4:
                    GemStatic.powerUpController.forceOpenFrenzy = true;
                    break;
                default:
                    Debug.LogError("FreePowerUp: Index out of range.");
                    break;
            }
            LumosAnalytic.SendEvents("GetDiscountPowerUps", this.boosterName, true);
            this.ClosePanel();
        }
        else if (!GemStatic.playerProfile.CanUseCoin(coin))
        {
            GemStatic.gameController.ShowCoinShop();
        }
        else
        {
            GemStatic.gameController.ShowDiamondShop();
        }
    }

    public void RejectDiscount()
    {
        LumosAnalytic.SendEvents("RejectDiscountPowerUp", this.boosterName, true);
        this.ClosePanel();
    }

    public void ClosePanel()
    {
        GemStatic.gameController.HideFreePowerUp();
    }

    public void OnGetDiscount(ConnectionStatus _success, string _response)
    {
        if (_success == ConnectionStatus.SUCCESS)
        {
            Debug.Log("GetDiscount Completed");
        }
        else
        {
            Debug.Log("GetDiscount Fail");
        }
    }

    /// <summary>
    /// Returns false only when the power-up at the current index has already been bought. For
    /// example, index 2 with isBuyFeverTime true gives false, while index -1 always gives true.
    /// </summary>
    public bool CanShowPanel()
    {
        return !GemStatic.powerUpController.isBuyHint || this.index != 0 ? (!GemStatic.powerUpController.isBuyTime || this.index != 1) && (!GemStatic.powerUpController.isBuyFeverTime || this.index != 2) && (!GemStatic.powerUpController.isBuyDoubleColorBomb || this.index != 3) && (!GemStatic.powerUpController.isBuyFrenzy || this.index != 4) : false;
    }
}
