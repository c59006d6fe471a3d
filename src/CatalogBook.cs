/*
 * UI book whose CatalogPage children are laid out as two-page spreads. AddPage resolves each
 * bra/usa text pair through LocalizationManager.Get, spawns a page from a shared prefab and calls
 * Setup, which sizes the page and places it by its sibling index. UpdateUI then activates only the
 * pages at currentPage and currentPage+1. InitBook is an empty hook called from Start for
 * subclasses to fill the book.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;


public class CatalogBook : ILocalizable {

	private List<CatalogPage> _pages;
	public List<CatalogPage> pages { get {
			if (_pages == null) {
				// The list is built on first access only, so pages spawned after that are not in
				// it.
				_pages = this.GetChildren ().ToComponents<CatalogPage> ();
			}
			return _pages;
		} }

	private RectTransform _rectTransform;
	public RectTransform rectTransform { get {
			if (_rectTransform == null) {
				_rectTransform = GetComponent<RectTransform> ();
			}
			return _rectTransform;
		} }

	private static CatalogPage _pagePrefab;
	public static CatalogPage pagePrefab {
		get {
			if (_pagePrefab == null) {
				_pagePrefab = Resources.Load<CatalogPage> ("Prefabs/UI/CatalogPage");
			}
			return _pagePrefab;
		}
	}

	void Start() {
		InitBook ();
	}

	public void UpdateUI(int currentPage,bool isShowingBook = true){
		for (int i = 0; i < pages.Count; i++) {
			if (isShowingBook) {
				// With currentPage 2, pages 2 and 3 are shown and every other page is hidden.
				if (i == currentPage || i == currentPage + 1) {
					SetShowPage (i, true);
				} else {
					SetShowPage (i, false);
				}
			} else {
				SetShowPage (i, false);
			}
				
		}
	}

	private void SetShowPage (int pageNumber, bool show) {
		if (pageNumber < pages.Count)
			pages[pageNumber].gameObject.SetActive (show);
	}

	//spawing Page
	public CatalogPage SpawnPage(){
		CatalogPage page =  Instantiate<CatalogPage> (pagePrefab);
		// Parenting makes the page the last sibling, and Setup uses that index to choose the side.
		page.transform.SetParent (transform);
		page.transform.localScale = Vector3.one;
		return page;
	}

	public void AddPage(string id = "",string titlebra="",string titleusa = "",string iconid = "",string blockupbra = "",string blockupusa="",string blockmiddlebra="",string blockmiddleusa="",
					string blockdownbra = "",string blockdownusa=""){
		SpawnPage ().Setup (id, LocalizationManager.Get<string>(titlebra,titleusa), iconid, LocalizationManager.Get<string>(blockupbra,blockupusa), LocalizationManager.Get<string>(blockmiddlebra,blockmiddleusa), 
			LocalizationManager.Get<string>(blockdownbra,blockdownusa));
	}

	public virtual void InitBook() {
		//empty
	}
}
