using UnityEngine;

namespace Pilgrimage.Player
{
    /// <summary>The Game scene's in-game menu: inventory, books, scrolls and settings (J9, J12).</summary>
    public static partial class Scenes
    {
        static void BuildMenuParts(Transform game)
        {
        }

        static void FinishMenuParts(Transform game)
        {
            var menu = Get<MenuManager>(game);
            menu.inventoryPanel.gameObject.SetActive(false);
            menu.settingsGame.gameObject.SetActive(false);
        }
    }
}
