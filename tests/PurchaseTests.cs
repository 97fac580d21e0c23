/*
 * Checks the in-app purchase flow for the noads and allcube products. While UnityPurchasing.Pays
 * is false, every buy fails and grants nothing; once it is true, the saved flags and shop labels
 * change and survive a quit and restart. Starting the purchase system also clears a saved no-ads
 * flag that has no receipt behind it.
 */
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests : GameTest
{
    [Fact]
    public void FromTheStartAPurchaseFailsAndGrantsNothing()
    {
        Start();
        Run("PurchaseManager.BuyProductID noads", "PurchaseManager.BuyProductID allcube", "MenuManager.PurchaseStart");
        Assert.Contains("Purchase failed: noads", Printed());
        Assert.False(Save.Reklama);
        Assert.False(Save.Allcube);
        Assert.Equal("Buy", scene.Menu.Noads.text);
        Assert.Equal("Buy", scene.Menu.AllCube.text);
    }

    [Fact]
    public void PaidPurchasesGrantNoAdsAndAllCubesAndAreKept()
    {
        Start();
        UnityPurchasing.Pays = true;
        Run("PurchaseManager.BuyProductID noads", "PurchaseManager.BuyProductID allcube");
        Assert.True(Save.Reklama);
        Assert.Equal("Bought", scene.Menu.Noads.text);
        Assert.All(Save.Cube, owned => Assert.True(owned));
        Assert.Equal("Bought", scene.Menu.AllCube.text);
        // Payment is switched off before the restart, so any flags still set after Start can come
        // only from saved state and not from a new purchase.
        UnityPurchasing.Pays = false;
        Run("quit");
        Start();
        Assert.True(Save.Reklama);
        Assert.True(Save.Allcube);
        Assert.Equal("Bought", scene.Menu.AllCube.text);
        // Tutor is set as TutorsEnd leaves it, and with no-ads owned, StartGame is expected to
        // choose ReklamaType 0.
        Save.Tutor = true;
        Run("MenuManager.StartGame");
        Assert.Equal(0, scene.Menu.ReklamaType);
    }

    [Fact]
    public void NoAdsWithoutAReceiptIsTakenBack()
    {
        Start();
        Save.Reklama = true;
        Run("MenuManager.PurchaseStart");
        Assert.False(Save.Reklama);
        Assert.Equal("Buy", scene.Menu.Noads.text);
    }
}
