/*
 * Keeps a stack of panels under this object and shows only the top one. Pushing reparents a panel
 * here and moves to it, while popping removes the top and returns to the panel below. Each move
 * raises the will and did events around the panels' hooks and then runs the callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PanelNavigationController : MonoBehaviour
{
	public PanelController rootPanelController;

	public event Action<PanelNavigationController, PanelController> willMoveToPanelController;
	public event Action<PanelNavigationController, PanelController> didMoveToPanelController;

	List<PanelController> panelControllers = new List<PanelController>();

	PanelController topPanelController
	{
		get { return panelControllers.Count > 0 ? panelControllers[panelControllers.Count - 1] : null; }
	}

	void Start()
	{
		pushPanelController(rootPanelController, false);
	}

	public void pushPanelController(PanelController panel, bool animated = true, Action callback = null)
	{
		PanelController from = topPanelController;
		panelControllers.Add(panel);
		panel.panelNavigationController = this;
		panel.transform.SetParent(transform, false);
		MoveToPanel(from, panel, callback);
	}

	public void PopPanelController(bool animated = true, Action callback = null)
	{
		PanelController from = topPanelController;
		// Popping requires a panel below the top, because MoveToPanel uses the new top as its
		// target.
		panelControllers.Remove(from);
		from.panelNavigationController = null;
		MoveToPanel(from, topPanelController, callback);
	}

	void MoveToPanel(PanelController from, PanelController to, Action callback)
	{
		if (willMoveToPanelController != null)
			willMoveToPanelController(this, to);
		if (from != null)
			from.PanelWillDisappear();
		// The target is raised to the front and activated before its appear hook, and the old
		// panel is hidden only after that, so there is never a moment with neither panel active.
		to.transform.SetAsLastSibling();
		to.gameObject.SetActive(true);
		to.PanelWillAppear();
		if (from != null)
			from.gameObject.SetActive(false);
		to.PanelDidAppear();
		if (didMoveToPanelController != null)
			didMoveToPanelController(this, to);
		if (callback != null)
			callback();
	}
}
