using UnityEngine.UI;

/// <summary>
/// The in-game menu window. Opening and closing it raise OnShowMenu and OnHideMenu, which the
/// other managers use to hide and restore their own UI, camera and sounds.
/// </summary>
public class MenuManager : ManagerWindow<MenuManager> {

	public InventoryPanel inventoryPanel;
	public Button inventoryButton;

	public SettingsGame settingsGame;
	public Button settingsButton;

	public override void Awake()
	{
		base.Awake();

		inventoryButton.onClick.AddListener(() => {
			SoundManager.PlayAudio("Confirm");
			inventoryPanel.gameObject.SetActive(true);
		});

		settingsButton.onClick.AddListener(() => {
			SoundManager.PlayAudio("Confirm");
			settingsGame.gameObject.SetActive(true);
		});
	}

	public override void OnClickShow()
	{
		base.OnClickShow();
		RaiseEvent("event", "OnShowMenu");
	}

	/// <summary>
	/// Closing the menu also closes any panel still open in it.
	/// </summary>
	public override void OnClickHide()
	{
		base.OnClickHide();
		inventoryPanel.gameObject.SetActive(false);
		settingsGame.gameObject.SetActive(false);
		RaiseEvent("event", "OnHideMenu");
	}
}
