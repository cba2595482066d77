/*
 * Base for a screen panel with appear and disappear hooks. A panel can show another panel as an
 * overlay sibling and later hide it, and the two panels are linked both ways while it is shown.
 */
using UnityEngine;

public class PanelController : MonoBehaviour
{
	[System.NonSerialized]
	public PanelNavigationController panelNavigationController;
	[System.NonSerialized]
	public PanelController presentingPanel;
	PanelController presentedPanel;

	public RectTransform rectTransform
	{
		get { return transform as RectTransform; }
	}

	public virtual void PanelWillAppear()
	{
	}

	public virtual void PanelDidAppear()
	{
	}

	public virtual void PanelWillDisappear()
	{
	}

	public void PresentPanel(PanelController panel, bool animated = true)
	{
		presentedPanel = panel;
		panel.presentingPanel = this;
		panel.transform.SetParent(transform.parent, false);
		panel.transform.SetAsLastSibling();
		panel.gameObject.SetActive(true);
		panel.PanelWillAppear();
		panel.PanelDidAppear();
	}

	/// <summary>
	/// Needs a presented panel, since presentedPanel is used directly. Both links are cleared after
	/// hiding, so the pair can be presented again.
	/// </summary>
	public void DismissPanel(bool animated)
	{
		presentedPanel.PanelWillDisappear();
		presentedPanel.gameObject.SetActive(false);
		presentedPanel.presentingPanel = null;
		presentedPanel = null;
	}
}
