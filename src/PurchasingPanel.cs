using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The store dialog: shows what is for sale and hands the product to the in-app store when bought.
/// </summary>
public class PurchasingPanel : MonoBehaviour
{
    public Text titleText;
    public Text messageText;
    private PurchingProduct.WhatProduct product;

    public void InitProduct(string title, string message, PurchingProduct.WhatProduct whatProduct)
    {
        titleText.text = title;
        messageText.text = message;
        product = whatProduct;
        gameObject.SetActive(true);
    }

    public void BuyButton()
    {
        PurchingProduct.instance.BuyProduct(product);
        gameObject.SetActive(false);
    }

    public void CloseButton()
    {
        gameObject.SetActive(false);
    }
}
