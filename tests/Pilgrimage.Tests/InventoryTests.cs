/*
 * Each test plays chapter 0, stage index 1 through PlayingStageTest. Items are given either by
 * moving the controlled character onto an Item or by calling ItemManager.AddItemInventory
 * directly. OpenInventoryTab is the shared way into the interface: it opens the menu and the
 * inventory only when they are closed, picks a tab by its child name and returns the tile named
 * after the item, so repeated calls reuse the open window. Keeping items is checked through the
 * PlayerPrefs key "MyInventory", either by playing the stage again or by Application.Quit followed
 * by Engine.Reset and PlayerPrefs.Reload.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// An item the controlled character walks into is counted, announced and kept across loads;
    /// the inventory's tabs list it, and a click opens its inspector, scroll or book and clears its
    /// "New" badge.
    /// </summary>
    public class InventoryTests : PlayingStageTest
    {
        [Fact]
        public void ACapturedItemIsCountedAnnouncedInspectedAndKeptForTheNextLoad()
        {
            Play(0, 1);
            Character player = Controlled();
            // Single throws unless exactly one item has the id CoinGold_0. The player is placed
            // right on it, and a second of play lets the capture happen.
            player.transform.position = Object.FindObjectsOfType<Item>().Single(i => i.Id == "CoinGold_0").transform.position;
            Engine.RunSeconds(1f);

            Assert.Equal(1, ItemManager.GetInventoryQuantity("CoinGold"));
            // The notification must begin with the item's name, prefixed by its count: "+1 ".
            Assert.Contains(NotificationManager.instance.GetComponentsInChildren<Text>(), t => t.text.StartsWith("+1 Moeda de Ouro"));
            InventoryItemUI coin = OpenInventoryTab("Money", "CoinGold");
            Assert.Equal(("Moeda de Ouro", "x1", true), (coin.title.text, coin.quantity.text, coin.newBackground.gameObject.activeSelf));
            // Opening the item in the inspector is what clears its New badge.
            Click(coin);
            InventoryInspector inspector = MenuManager.instance.inventoryPanel.inventoryInspector;
            Assert.True(inspector.gameObject.activeSelf);
            Assert.Equal(("Moeda de Ouro", "Uma preciosa moeda de ouro."), (inspector.itemTitle.text, inspector.itemDescription.text));
            Assert.False(coin.newBackground.gameObject.activeSelf);

            // Playing the stage again checks that the coin was saved, is still counted once, is no
            // longer in the scene and keeps its badge cleared.
            Play(0, 1);
            Controlled();
            Assert.Contains("CoinGold", PlayerPrefs.GetString("MyInventory"));
            Assert.Equal(1, ItemManager.GetInventoryQuantity("CoinGold"));
            Assert.DoesNotContain(Object.FindObjectsOfType<Item>(), i => i.Id == "CoinGold_0");
            Assert.False(OpenInventoryTab("Money", "CoinGold").newBackground.gameObject.activeSelf);
        }

        [Fact]
        public void TheInventoryIsSavedOnQuitForTheNextRun()
        {
            Play(0, 1);
            ItemManager.AddItemInventory("Parchment");
            // Quitting is what writes the inventory out. Engine.Reset and PlayerPrefs.Reload then
            // drop everything else, so only saved data reaches the next run.
            Application.Quit();

            Engine.Reset();
            PlayerPrefs.Reload();
            Play(0, 1);
            Assert.Equal(1, ItemManager.GetInventoryQuantity("Parchment"));
        }

        [Fact]
        public void AScrollShowsItsParagraphsAndABookItsPages()
        {
            InventoryPanel panel = PlayHolding("Parchment", "TenLawsTablets");

            Click(OpenInventoryTab("Scroll", "Parchment"));
            Assert.Equal(("Registro do porto", "Os barcos seguem amarrados no porto; o céu está escuro há três dias."),
                (panel.scrollReader.scrollTitle.text, panel.scrollReader.textListParent.GetChild(0).GetComponent<Text>().text));
            // Only the first paragraph is shown; the second one's Text is disabled.
            Assert.False(panel.scrollReader.textListParent.GetChild(1).GetComponent<Text>().enabled);

            Click(OpenInventoryTab("Book", "TenLawsTablets"));
            CatalogBook book = panel.bookArea.GetCurrentBook;
            // The tablets' book shows two active pages, and its second part holds the asserted
            // law.
            Assert.Equal(2, book.pages.Count(page => page.gameObject.activeSelf));
            Assert.Equal("Não matarás", book.transform.Find("Part2").GetChild(1).GetComponent<Text>().text);
        }

        [Fact]
        public void AnOpenedItemStaysInItsTabAndLosesOnlyItsNewBadge()
        {
            InventoryPanel panel = PlayHolding("Plague7Part1", "Plague7Part2");

            Click(OpenInventoryTab("Scroll", "Plague7Part1"));
            Click(panel.scrollReader.closeButton);
            OpenInventoryTab("Scroll", "Plague7Part1");
            // The NoItem tile is left out and the rest are sorted by name: both items stay in the
            // tab, and only the one that was opened has lost its badge.
            Assert.Equal(new[] { ("Plague7Part1", false), ("Plague7Part2", true) }, panel.itemUIParent.GetComponentsInChildren<InventoryItemUI>()
                .Where(tile => tile.name != "NoItem").Select(tile => (tile.name, tile.newBackground.gameObject.activeSelf)).OrderBy(tile => tile.name));
        }

        /// <summary>Plays 01-02 up to its walk, holding these items, and returns the inventory.</summary>
        InventoryPanel PlayHolding(params string[] items)
        {
            Play(0, 1);
            // Controlled is called first so the stage has reached its walk before any item is
            // added.
            Controlled();
            foreach (string item in items)
                ItemManager.AddItemInventory(item);
            return MenuManager.instance.inventoryPanel;
        }

        /// <summary>Opens the menu, the inventory and that tab, and returns that item's tile.</summary>
        static InventoryItemUI OpenInventoryTab(string tab, string item)
        {
            MenuManager menu = MenuManager.instance;
            // The activeSelf checks mean a second call, with the window already open, does not
            // click these buttons again.
            if (!menu.window.gameObject.activeSelf) Click(menu.showButton);
            if (!menu.inventoryPanel.gameObject.activeSelf) Click(menu.inventoryButton);
            Click(menu.inventoryPanel.tabsParent.Find(tab));
            // Tabs and tiles are looked up by their child names, so an item's tile is named after
            // its id.
            return menu.inventoryPanel.itemUIParent.Find(item).GetComponent<InventoryItemUI>();
        }
    }
}
