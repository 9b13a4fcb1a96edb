/*
 * Runs the coin shop popup. Awake finds five description and price label pairs and the no-ads
 * widgets by child name, then fills the labels from the GoldItem rows in the game model. Show uses
 * GameContext.adfree to choose between the no-ads buy button and the no-ads indicator. OnClick
 * maps the five buy buttons to purchase indices 0 to 4. When GameConfig.isTest is set, those
 * indices go straight to the success handler as strings; otherwise they go to
 * DoodlePlatform.Purchase.
 */
using System.Collections.Generic;
using Game;
using Song.Doodle;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;

using Object = UnityEngine.Object;


public class DlgIAP : PopUpUIForm
{
    public List<UILabel> contexts;
    public List<UILabel> prices;
    private GameObject noAds;

    private GameObject gpBuyNoAds;

    public override void Awake()
    {
        base.Awake();

        noAds = UnityHelper.FindTheChildNode(gameObject, "shop_noads").gameObject;
        gpBuyNoAds = UnityHelper.FindTheChildNode(gameObject, "Shop_buy_5").gameObject;
        panel.depth = 11;
        Type.showType = UIFormShowType.ReverseChange;

        // Both lists are cleared first, so they end up holding only the labels found by name here.
        // Index i holds the labels whose names end in i+1.
        contexts.Clear();
        prices.Clear();

        for (int i = 1; i <= 5; ++i)
        {
            UILabel context = UnityHelper.FindTheChildNode(gameObject, "Label_context_" + i).GetComponent<UILabel>();
            UILabel price = UnityHelper.FindTheChildNode(gameObject, "Label_price_" + i).GetComponent<UILabel>();

            contexts.Add(context);
            prices.Add(price);
        }
        
        InitUI();
    }

    void InitUI()
    {
        // GoldItem rows are matched to label slots by position, so row 0 fills Label_price_1. Only
        // rows of type "gold" get a description; a row with count 500 shows "500 COINS". Other
        // rows keep their description label as it was.
        var golds = SingletonScript<GameModel>.Instance.model.SelectAll<GoldItem>();

        for (int i = 0; i < golds.Count; ++i)
        {
            prices[i].text = golds[i].price_dollars;

            if (golds[i].type.Equals("gold"))
            {
                contexts[i].text = golds[i].count + " COINS";
            }
        }
    }

    public override void Show(params object[] messages)
    {
        base.Show(messages);
        // Exactly one of the two objects is active: the buy button while ads are on, and the
        // indicator once adfree is set.
        bool NoAdsVisible = !Singleton<GameContext>.Instance.adfree;

        gpBuyNoAds.SetActive(NoAdsVisible);
        noAds.SetActive(Singleton<GameContext>.Instance.adfree);
    }

    public override void OnClick(GameObject go)
    {
        switch (go.name)
        {
            case "Shop_Label_x":
                SingletonScript<UIManager>.Instance.Last();
                break;
            case "Shop_buy_1":
                if (GameConfig.isTest) SingletonScript<UnityHandler>.Instance.PurchaseSuccess("0");
                else DoodlePlatform.Purchase(0);
                break;
            case "Shop_buy_2":
                if (GameConfig.isTest) SingletonScript<UnityHandler>.Instance.PurchaseSuccess("1");
                else DoodlePlatform.Purchase(1);
                break;
            case "Shop_buy_3":
                if (GameConfig.isTest) SingletonScript<UnityHandler>.Instance.PurchaseSuccess("2");
                else DoodlePlatform.Purchase(2);
                break;
            case "Shop_buy_4":
                if (GameConfig.isTest) SingletonScript<UnityHandler>.Instance.PurchaseSuccess("3");
                else DoodlePlatform.Purchase(3);
                break;
            case "Shop_buy_5":
                // Button 5 buys no-ads. Once adfree is set the click does nothing, which matches
                // Show hiding this button.
                if (Singleton<GameContext>.Instance.adfree) return;
                if (GameConfig.isTest) SingletonScript<UnityHandler>.Instance.PurchaseSuccess("4");
                else DoodlePlatform.Purchase(4);
                break;
            default:
                break;
        }
    }

    public override void OnDrag(UnityEngine.GameObject go, Vector2 delta)
    {

    }

    public override void OnPress(GameObject go, bool pressed)
    {

    }

    public override void OnHover(GameObject go, bool isOver)
    {

    }
}
