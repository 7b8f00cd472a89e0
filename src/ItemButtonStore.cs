/*
 * Fills a store item button; the two labels change only when given non-empty text, while the icon
 * index is always set.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ItemButtonStore : BaseUIButtonScript
{

    public Text currencyLabel;
    public Text localPriceLabel;

    public ImageArray icon;



    public void setButton(string currency, string localPrice, int iconIndex)
    {
        if (!string.IsNullOrEmpty(currency))
            currencyLabel.text = currency;

        if (!string.IsNullOrEmpty(localPrice))
            localPriceLabel.text = localPrice;

        this.icon.index = iconIndex;
    }
}
