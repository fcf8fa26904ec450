// The host's part: Unity would load these scenes from scene files. Here they are built in code, with
// each component's inspector values and wires, under an inactive root that the caller sets active.
// They hold none of the app's logic: every button calls the scripts in src/.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
	public const string WebsiteAddress = "https://example.org/";

	/// <summary>
	/// The loop below indexes both arrays by (int)set, so entry i must belong to the ContentSets
	/// value whose integer is i. A value past the last entry throws IndexOutOfRangeException while
	/// the scene is built.
	/// </summary>
	static readonly string[] mInfoTitles = { "Welcome", "About", "How to use", "Managing the list", "List error" };
	/// <summary>
	/// Same order as mInfoTitles; each text becomes the label of its content set under the info
	/// box's ScrollRect.
	/// </summary>
	static readonly string[] mInfoTexts =
	{
		"Each day brings one small thing to do. Accept it, mark it done, pass it, or drop it if it does not fit you.",
		"One small thing a day. New day starts the next day now.",
		"Accept the suggestion, then press Done once you have done it. Pass shows another one.",
		"Edit, delete or add suggestions. Repeating ones come back after they are done.",
		"The original list could not be loaded.",
	};

	public static GameObject BuildApp()
	{
		// The root is kept inactive while every component is added and wired. A component added to
		// an inactive tree gets no Awake, so no script runs before its fields are set; Program
		// activates the root afterwards.
		var root = new GameObject("AppScene");
		root.SetActive(false);

		var managers = new GameObject("Managers");
		managers.transform.SetParent(root.transform);
		managers.AddComponent<EventManager>();
		managers.AddComponent<SaveLoadManager>().SaveDataPath = "/state.dat";
		var thingManager = managers.AddComponent<ThingManager>();
		thingManager.DailyResetTimer = new Timer { TargetTimeType = Timer.TargetTimeTypes.TimeOfDayTomorrow, TimeOfDayTomorrowHours = 4f };
		// The ids are literals, so every build of the scene gives each original the same
		// GuidString; the bool is each thing's Repeat flag.
		thingManager.OriginalThings = new List<Thing>
		{
			Original("Drink a glass of water", true, "0b7c2a10-5d0e-4a51-9a7e-0f2d1c3b4a01"),
			Original("Take a ten-minute walk", true, "0b7c2a10-5d0e-4a51-9a7e-0f2d1c3b4a02"),
			Original("Call a friend", true, "0b7c2a10-5d0e-4a51-9a7e-0f2d1c3b4a03"),
			Original("Tidy one drawer", false, "0b7c2a10-5d0e-4a51-9a7e-0f2d1c3b4a04"),
			Original("Read a poem", true, "0b7c2a10-5d0e-4a51-9a7e-0f2d1c3b4a05"),
			Original("Write down three good things", true, "0b7c2a10-5d0e-4a51-9a7e-0f2d1c3b4a06"),
			Original("Stretch for five minutes", true, "0b7c2a10-5d0e-4a51-9a7e-0f2d1c3b4a07"),
			Original("Learn a word in a new language", false, "0b7c2a10-5d0e-4a51-9a7e-0f2d1c3b4a08"),
		};
		var modeManager = managers.AddComponent<ModeManager>();
		// CommonUI gets the ModeManager here; the Info and Instructions buttons on the canvas call
		// its handlers.
		var commonUI = managers.AddComponent<CommonUI>();
		commonUI.ModeManager = modeManager;
		var hyperlinkManager = managers.AddComponent<HyperlinkManager>();

		var canvas = AddNode(root, "Canvas");
		// The canvas carries the orientation and platform components. The lists of the object
		// disabler, the platform disabler and the rect swapper are filled further down, while the
		// PerPlatformRectTransformSwapper gets no entries.
		var objectDisabler = canvas.AddComponent<OrientationObjectDisabler>();
		var swapper = canvas.AddComponent<OrientationRectTransformSwapper>();
		var platformDisabler = canvas.AddComponent<PerPlatformObjectDisabler>();
		canvas.AddComponent<PerPlatformRectTransformSwapper>();
		canvas.AddComponent<OrientationTracker>();
		AddButton(canvas, "Info", commonUI.OnInfoButtonPressed);
		AddButton(canvas, "Instructions", commonUI.OnInstructionsButtonPressed);
		// This node holds only the portrait and landscape RectTransforms that AddLayouts makes.
		// They have no Text, Image or Button, so ConsoleScreen prints nothing for them.
		var layouts = AddNode(canvas, "Layouts");

		var mainMode = AddNode(canvas, "MainMode");
		mainMode.AddComponent<Image>().sprite = new Sprite { name = "main-panel" };
		// MainMode gets the layout pair MainModePortrait (600x1000 at 0,0) and MainModeLandscape
		// (1000x600 at 0,40), both placed under Layouts.
		AddLayouts(swapper, layouts, mainMode);
		var mainModeScreen = mainMode.AddComponent<MainModeScreen>();
		var logo = AddNode(mainMode, "Logo");
		logo.AddComponent<Image>().sprite = new Sprite { name = "logo" };
		// The logo is listed for hiding when OrientationTracker reports Landscape.
		objectDisabler.ObjectsToDisable.Add(new OrientationObjectDisabler.ObjectToDisable { GameObject = logo, DisabledPlatforms = new List<OrientationTracker.Orientations> { OrientationTracker.Orientations.Landscape } });
		mainModeScreen.SelectedTaskText = AddLabel(mainMode, "Task", string.Empty);
		// The outline starts opaque black, and ColourCycle gets this same Outline below.
		// ConsoleScreen prints its effectColor after the task text, e.g. "(outline RGBA(0.000,
		// 0.000, 0.000, 1.000))".
		var outline = mainModeScreen.SelectedTaskText.gameObject.AddComponent<Outline>();
		outline.effectColor = new Color(0f, 0f, 0f, 1f);
		mainModeScreen.TextOutlineColourCycle = mainModeScreen.SelectedTaskText.gameObject.AddComponent<ColourCycle>();
		mainModeScreen.TextOutlineColourCycle.Outline = outline;
		mainModeScreen.TextOutlineColourCycle.GoOnStart = false;
		// Of the three views only the browsing one starts active. The accepted and done views are
		// built inactive, so ConsoleScreen skips their buttons until something activates them.
		mainModeScreen.BrowsingObjects = AddNode(mainMode, "BrowsingView");
		AddButton(mainModeScreen.BrowsingObjects, "Accept", mainModeScreen.OnAcceptPressed);
		AddButton(mainModeScreen.BrowsingObjects, "Pass", mainModeScreen.OnPassPressed);
		AddButton(mainModeScreen.BrowsingObjects, "NotApplicable", mainModeScreen.OnNotApplicablePressed);
		mainModeScreen.AcceptedObjects = AddNode(mainMode, "AcceptedView", false);
		AddButton(mainModeScreen.AcceptedObjects, "Done", mainModeScreen.OnDonePressed);
		AddButton(mainModeScreen.AcceptedObjects, "Cancel", mainModeScreen.OnCancelPressed);
		mainModeScreen.DoneObjects = AddNode(mainMode, "DoneView", false);
		AddLabel(mainModeScreen.DoneObjects, "WellDone", "Well done! A new suggestion comes tomorrow.");
		// Manage sits on MainMode itself, outside the three views, so it stays numbered whichever
		// view is showing.
		AddButton(mainMode, "Manage", modeManager.OnManageModeButtonPressed);

		// Built inactive so that only the main mode shows at first; ModeManager receives both mode
		// roots below.
		var manageMode = AddNode(canvas, "ManageMode", false);
		var manageModeScreen = manageMode.AddComponent<ManageModeScreen>();
		var uiList = manageMode.AddComponent<UIList>();
		manageModeScreen.UIList = uiList;
		manageModeScreen.ThingListScrollRect = AddNode(manageMode, "ThingList").AddComponent<ScrollRect>();
		// List rows go under Content, inside the ScrollRect's object; this is the RectTransform
		// that UIList fills.
		uiList.UIListContentRectTransform = AddNode(manageModeScreen.ThingListScrollRect.gameObject, "Content").GetComponent<RectTransform>();
		// The template is an inactive child of ManageMode, and its buttons are bound to the
		// template's own ThingListItem. Object.Instantiate rebinds listeners that point into the
		// cloned tree, so each row's buttons reach that row's item.
		uiList.UIListItem = AddRowTemplate(manageMode);
		AddButton(manageMode, "Add", manageModeScreen.OnAddPressed);
		AddButton(manageMode, "Clear", manageModeScreen.OnClearListPressed);
		AddButton(manageMode, "Reset", manageModeScreen.OnResetListPressed);
		AddButton(manageMode, "Export", manageModeScreen.OnExportListPressed);
		AddButton(manageMode, "Import", manageModeScreen.OnImportListPressed);
		AddButton(manageMode, "Back", modeManager.OnMainModeButtonPressed);
		// This one list object, naming Desktop and Mobile, is shared by both entries below, so
		// changing it affects the export and the import node together.
		var bothPlatforms = new List<PerPlatformObjectDisabler.Platforms> { PerPlatformObjectDisabler.Platforms.Desktop, PerPlatformObjectDisabler.Platforms.Mobile };
		platformDisabler.ObjectsToDisable.Add(new PerPlatformObjectDisabler.ObjectToDisable { GameObject = AddNode(manageMode, "WebGLExport").AddComponent<WebGLExportButton>().gameObject, DisabledPlatforms = bothPlatforms });
		platformDisabler.ObjectsToDisable.Add(new PerPlatformObjectDisabler.ObjectToDisable { GameObject = AddNode(manageMode, "WebGLImport").AddComponent<WebGLImportButton>().gameObject, DisabledPlatforms = bothPlatforms });

		// These cross-references are set while the root is still inactive, so they are in place
		// before any Awake or Start of the managers runs.
		modeManager.MainModeObjects = mainMode;
		modeManager.ManageModeObjects = manageMode;
		thingManager.MainModeScreen = mainModeScreen;
		thingManager.ManageModeScreen = manageModeScreen;

		var infoBoxObject = AddNode(root, "InfoBox");
		// InfoBox is added before DeactivateOnAwake, and in this host components get Awake in the
		// order they were added. The object itself is built active, unlike ManageMode.
		var infoBox = infoBoxObject.AddComponent<InfoBox>();
		infoBoxObject.AddComponent<DeactivateOnAwake>();
		var panel = AddNode(infoBoxObject, "Panel");
		panel.AddComponent<Image>().sprite = new Sprite { name = "info-panel" };
		infoBox.PanelRectTransform = panel.GetComponent<RectTransform>();
		infoBox.TitleText = AddLabel(panel, "Title", string.Empty);
		infoBox.IconImage = AddNode(panel, "Icon").AddComponent<Image>();
		infoBox.ScrollRect = AddNode(panel, "Scroll").AddComponent<ScrollRect>();
		// One pass per ContentSets value, in the order Enum.GetValues gives, which is sorted by
		// value. Each pass makes a placeholder with its own layouts, a ContentSet with title, icon
		// and placeholder, and a content label under the ScrollRect.
		foreach (InfoBox.ContentSets set in Enum.GetValues(typeof(InfoBox.ContentSets)))
		{
			// For General the placeholder is GeneralPlaceholder, and AddLayouts then adds
			// GeneralPlaceholderPortrait and GeneralPlaceholderLandscape beside it under Layouts.
			var placeholder = AddNode(layouts, set + "Placeholder");
			AddLayouts(swapper, layouts, placeholder);
			// The icon sprite is named after the set, e.g. General-icon.
			infoBox.ContentSetList.Add(new InfoBox.ContentSet { Set = set, Title = mInfoTitles[(int)set], Icon = new Sprite { name = set + "-icon" }, PlaceholderRectTransform = placeholder.GetComponent<RectTransform>() });
			// Each set's text becomes a label under the ScrollRect object; InfoBox gets it through
			// ContentObjects, matched by ContentSet.
			var content = AddLabel(infoBox.ScrollRect.gameObject, set + "Content", mInfoTexts[(int)set]).gameObject;
			infoBox.ContentObjects.Add(new InfoBox.ContentObject { ContentSet = set, GameObject = content });
			// Only the General content gets buttons. As children of its label, they share the
			// label's activity and print right after its text.
			if (set == InfoBox.ContentSets.General)
			{
				// A lambda is used here because OpenHyperlink takes the address as an argument,
				// which a bare UnityAction cannot pass.
				AddButton(content, "Website", () => hyperlinkManager.OpenHyperlink(WebsiteAddress));
				// NewDay calls a MainModeScreen handler but sits inside the info box's General
				// content.
				AddButton(content, "NewDay", mainModeScreen.OnNewDayPressed);
			}
		}
		// Okay and Close are added after the loop, so they print after all content buttons and get
		// the higher numbers.
		AddButton(panel, "Okay", infoBox.OnOkayPressed);
		AddButton(panel, "Close", infoBox.OnClosePressed);

		var confirmationBoxObject = AddNode(root, "ConfirmationBox");
		var confirmationBox = confirmationBoxObject.AddComponent<ConfirmationBox>();
		confirmationBoxObject.AddComponent<DeactivateOnAwake>();
		confirmationBox.QuestionText = AddLabel(confirmationBoxObject, "Question", string.Empty);
		AddButton(confirmationBoxObject, "Confirm", confirmationBox.OnConfirmPressed);
		AddButton(confirmationBoxObject, "Cancel", confirmationBox.OnCancelPressed);
		AddButton(confirmationBoxObject, "Close", confirmationBox.OnClosePressed);
		return root;
	}

	/// <summary>
	/// The scene of the two sample components: a button that shows a chosen file's text, and an
	/// icon preview with blank placeholder sprites.
	/// </summary>
	public static GameObject BuildSample()
	{
		var root = new GameObject("SampleScene");
		// The root is inactive like the app's, so the sample components get Awake only when
		// Program activates it.
		root.SetActive(false);
		var canvas = AddNode(root, "Canvas");
		var openFile = AddNode(canvas, "OpenFile").AddComponent<CanvasSampleOpenFileText>();
		openFile.Title = "Open a text file";
		openFile.Extension = "txt";
		// The output label is a sibling of OpenFile under Canvas, not its child; the component
		// reaches it only through this field.
		openFile.output = AddLabel(canvas, "Output", "No file opened yet.");
		AddNode(canvas, "Icons").AddComponent<IconPreview>().icons = new[] { new Sprite { name = "star" }, new Sprite { name = "heart" }, new Sprite { name = "leaf" } };
		return root;
	}

	/// <summary>
	/// The manage list's row, inactive; UIList clones it for each thing.
	/// </summary>
	static ThingListItem AddRowTemplate(GameObject parent)
	{
		// The row is inactive, so ConsoleScreen skips the template itself and its buttons get no
		// number.
		var row = AddNode(parent, "Row", false);
		var item = row.AddComponent<ThingListItem>();
		item.Text = AddLabel(row, "Label", string.Empty);
		item.ViewModeObjects = AddNode(row, "ViewMode");
		AddButton(item.ViewModeObjects, "Edit", item.OnEditPressed);
		AddButton(item.ViewModeObjects, "Delete", item.OnDeletePressed);
		// RepeatOn and RepeatOff both call OnRepeatTogglePressed. ThingListItem holds each node as
		// its own field, so the two can be shown or hidden separately.
		item.RepeatOnObject = AddButton(item.ViewModeObjects, "RepeatOn", item.OnRepeatTogglePressed).gameObject;
		item.RepeatOffObject = AddButton(item.ViewModeObjects, "RepeatOff", item.OnRepeatTogglePressed).gameObject;
		// The edit controls start hidden under EditMode, so only the view-mode buttons are active
		// in a fresh row.
		item.EditModeObjects = AddNode(row, "EditMode", false);
		item.InputField = AddNode(item.EditModeObjects, "Input").AddComponent<InputField>();
		AddButton(item.EditModeObjects, "EditDone", item.OnEditDonePressed);
		AddButton(item.EditModeObjects, "EditCancel", item.OnEditCancelPressed);
		return item;
	}

	/// <summary>
	/// Gives the swapper a portrait and a landscape layout for the object.
	/// </summary>
	static void AddLayouts(OrientationRectTransformSwapper swapper, GameObject layouts, GameObject target)
	{
		var portrait = AddNode(layouts, target.name + "Portrait").GetComponent<RectTransform>();
		// Portrait is 600 wide and 1000 high at the origin; landscape swaps the sizes to 1000x600
		// and is raised 40 units.
		portrait.sizeDelta = new Vector2(600f, 1000f);
		var landscape = AddNode(layouts, target.name + "Landscape").GetComponent<RectTransform>();
		landscape.sizeDelta = new Vector2(1000f, 600f);
		landscape.anchoredPosition = new Vector2(0f, 40f);
		// The target must already have a RectTransform, as AddNode gives every node; otherwise
		// OriginalRectTransform is null.
		swapper.ObjectsToReposition.Add(new OrientationRectTransformSwapper.ObjectToReposition
		{
			OriginalRectTransform = target.GetComponent<RectTransform>(),
			OrientationTransforms = new List<OrientationRectTransformSwapper.OrientationTransform>
			{
				new OrientationRectTransformSwapper.OrientationTransform { Orientation = OrientationTracker.Orientations.Portrait, RectTransform = portrait },
				new OrientationRectTransformSwapper.OrientationTransform { Orientation = OrientationTracker.Orientations.Landscape, RectTransform = landscape },
			},
		});
	}

	static Thing Original(string text, bool repeat, string guidString)
	{
		return new Thing { Text = text, Repeat = repeat, GuidString = guidString };
	}

	static GameObject AddNode(GameObject parent, string name, bool active = true)
	{
		var node = new GameObject(name);
		node.transform.SetParent(parent.transform);
		// ConsoleScreen's Image line and AddLayouts both read this RectTransform. In this host it
		// replaces the plain Transform and keeps the parent.
		node.AddComponent<RectTransform>();
		// This call comes after parenting. For true nothing changes, since a new GameObject starts
		// active; for false the node goes inactive before any script is added to it.
		node.SetActive(active);
		return node;
	}

	static Text AddLabel(GameObject parent, string name, string text)
	{
		var label = AddNode(parent, name).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Button AddButton(GameObject parent, string name, UnityAction onClick)
	{
		var button = AddNode(parent, name).AddComponent<Button>();
		// ConsoleScreen.Press reaches the handler only through this onClick listener.
		button.onClick.AddListener(onClick);
		return button;
	}
}
