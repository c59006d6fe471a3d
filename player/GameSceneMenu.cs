using System;
using UnityEngine;
using UnityEngine.UI;

namespace Pilgrimage.Player
{
    /// <summary>The Game scene's in-game menu: inventory, books, scrolls and settings.</summary>
    public static partial class Scenes
    {
        static void BuildMenuParts(Transform game)
        {
            // The menu window holds the buttons to the inventory and the settings and the stage's
            // help; the panels they open sit beside it. Time stands still while it is open: its
            // panels move and its book's pages turn in real time.
            var menu = Get<MenuManager>(game);
            menu.pauseTime = true;
            menu.window = UI("window", menu.transform, typeof(MovingRectTransform)).GetComponent<MovingRectTransform>();
            menu.inventoryButton = LabelledButton("inventoryButton", menu.window.transform);
            menu.settingsButton = LabelledButton("settingsButton", menu.window.transform);
            // The stage's help is a book area: each time the window shows, it spawns a fresh HelpBook
            // from its prefab, which fills in the stage shown then.
            UI("HelpBook", menu.window.transform, typeof(BookArea)).GetComponent<BookArea>().book = nameof(HelpBook);

            // The inventory's tabs are named after the item categories, the first one (Money, which
            // the panel opens on) highlighted; each item's tile is a template.
            var inventory = menu.inventoryPanel = UI("inventoryPanel", menu.transform, typeof(InventoryPanel)).GetComponent<InventoryPanel>();
            inventory.tabsParent = UI("tabsParent", inventory.transform).transform;
            foreach (string category in Enum.GetNames(typeof(ItemCategory)))
                LabelledButton(category, inventory.tabsParent).image.color = category == nameof(ItemCategory.Money) ? Color.white : Color.grey;
            inventory.itemUIPrefab = Engine.BuildPrefab("InventoryItemUI", typeof(RectTransform), typeof(Image), typeof(InventoryItemUI)).GetComponent<InventoryItemUI>();
            // The count and "New" each sit on their own badge, which the tile hides when it holds none
            // or once the item was opened.
            Image Badge(string name, Text label)
            {
                Image badge = Engine.BuildPrefab(name, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
                badge.transform.SetParent(inventory.itemUIPrefab.transform, false);
                label.transform.SetParent(badge.transform, false);
                return badge;
            }
            Badge("quantityBackground", inventory.itemUIPrefab.quantity);
            inventory.itemUIPrefab.newBackground = Badge("newBackground", inventory.itemUIPrefab.newText);

            // The tablets' book holds its two halves, each a page with the tablet and five laws.
            var tablets = Resources.Load<CatalogBook>("Prefabs/Books/TenLawsTablets");
            if (tablets.transform.Find("Part1") == null)
                for (int part = 1; part <= 2; part++)
                {
                    Transform half = Page("Part" + part, tablets);
                    Engine.BuildPrefab("Tablet", typeof(RectTransform), typeof(Image)).transform.SetParent(half, false);
                    for (int law = 1; law <= 5; law++)
                        Engine.BuildPrefab("Law" + ((part - 1) * 5 + law), typeof(RectTransform), typeof(Text)).transform.SetParent(half, false);
                }

            // The help's book holds its two halves: the stage's title and summary, and what to do there.
            var help = (HelpBook)Resources.Load<CatalogBook>("Prefabs/Books/HelpBook");
            if (help.transform.Find("About") == null)
            {
                Transform about = Page("About", help), hint = Page("Hint", help);
                foreach (Text text in new[] { help.helpTitle, help.aboutStageTitle, help.aboutStage })
                    text.transform.SetParent(about, false);
                help.helpStageTitle.transform.SetParent(hint, false);
                help.helpstage.transform.SetParent(hint, false);
            }
        }

        static void FinishMenuParts(Transform game)
        {
            var menu = Get<MenuManager>(game);
            // A scroll has four paragraph slots on its tinted parchment.
            ScrollReader scrollReader = menu.inventoryPanel.scrollReader;
            for (int i = 1; i <= 4; i++)
                UI("Paragraph" + i, scrollReader.textListParent, typeof(Text));
            scrollReader.scroll.gameObject.AddComponent<Image>();
            menu.settingsGame.controlCam.minValue = 1f;
            menu.settingsGame.controlCam.maxValue = 5f;
            // The help is a single page: its book area shows no page buttons or numbers.
            BookArea help = menu.window.GetComponentInChildren<BookArea>(true);
            foreach (Component pageControl in new Component[] { help.leftButton, help.rightButton, help.closeButton,
                help.pageNumberLeft, help.pageNumberRight, help.pageNumberTotal })
                pageControl.gameObject.SetActive(false);
            // Hidden until the scripts show them: the menu window and its back button, and the
            // panels that the menu's buttons and the inventory's items open.
            foreach (Component hidden in new Component[] { menu.window, menu.backButton, menu.inventoryPanel, menu.settingsGame,
                menu.inventoryPanel.inventoryInspector, menu.inventoryPanel.bookArea, scrollReader })
                hidden.gameObject.SetActive(false);
        }

        /// <summary>A new page at the end of that book.</summary>
        static Transform Page(string name, CatalogBook book)
        {
            Transform page = Engine.BuildPrefab(name, typeof(RectTransform), typeof(CatalogPage)).transform;
            page.SetParent(book.transform, false);
            return page;
        }

        /// <summary>A button as Unity makes a new one: its Image and a child Text.</summary>
        static Button LabelledButton(string name, Transform parent)
        {
            var button = UI(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
            button.targetGraphic = button.GetComponent<Image>();
            UI("Text", button.transform, typeof(Text));
            return button;
        }
    }
}
