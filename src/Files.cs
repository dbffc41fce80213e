/*
 * Stores game progress and settings in one INI file under Unity's persistent data path, and passes
 * every value through Enc.Code both when writing and again when reading it back. Every load or
 * save opens a new INIParser, reads or writes, then closes it. Exceptions are caught and only
 * logged. At Start all menus are shown, LoadAllIni pushes the stored values into Base,
 * Hero.CurrentHero, Scrolls, Inventory and the UI controls, and then the Home menu is shown.
 * Saving is done piece by piece through SaveValueIni(SaveField), SaveInventoryIni, SaveHeroIni and
 * SavePropertiesIni, which read the current values back from those same objects and controls.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class provides methods to interact with special files(.ini) of the game (save, load).
/// </summary>
public class Files : MonoBehaviour
{
	// INSTANCE
	/// <summary>
	/// The Object of this class.
	/// </summary>
	/// <value>The instance.</value>
	public static Files Instance { get; private set; }
	
	// Перебираемые поля
	/// <summary>
	/// Перебираемые поля.
	/// </summary>
	/// <remarks>
	/// Перебирать для чтения/записи (сохранения/загрузки) поля. Необходимы для универсального метода SaveValueIni().
	/// </remarks>
	public enum SaveField
	{
		/// <summary>
		/// The members are only used as switch cases in SaveValueIni(SaveField). Each case names
		/// its own section and key, so the numeric order of the members is not written to the file.
		/// </summary>
		money,
		health,
		lives,
		speed,
		redHp,
		blueDuration,
		greenDuration,
		blueFactor,
		kunDistance,
		kunPotion,
		surDouble,
		livesUnlim,
		scrollHealth1,
		scrollHealth2,
		scrollSwordsSpeed1,
		redPotion,
		bluePotion,
		greenPotion,
		sur,
		kun,
		activeLevels,
		lastEnterDate,
		isFreeRedPotion,
		isFreeGemChest,
		isFreeLives,
		timeWhenLivesNull,
		joystick,
		volumeBack,
		volumeEffects,
		language,
		zoom
	}

	// UNITY METHODS
	private void Awake()
	{
		// Only the first Files component to wake becomes Instance. LoadAllIni calls
		// Instance.LoadPropertiesIni at its end, so Instance must be set here, and Awake runs
		// before Start.
		if (!Instance)
		{
			Instance = this;
		}
	}

	private void Start()
	{

		// LoadAllIni reaches into the Shop, GUI and Properties panels through UI.Instance.menus.
		// All panels are therefore shown before loading, and Home is shown only after loading is
		// done.
		UI.Instance.ShowMenu(UI.Menu.ALL);  // show all panels
		LoadAllIni();                       // load all game data from .ini
		UI.Instance.ShowMenu(UI.Menu.Home); // show home menu (first panel)

	}


	// SIMPLE OUTPUT AND INPUT METHODS
	private int LoadValueIni(string table, string name, int defaultValue)
	{
		// Reads one int from section table and key name as given. The default is passed through
		// Enc.Code, so a missing key returns the encoded default, and the result is passed through
		// Enc.Code again before it is returned. On any exception it returns 0, not defaultValue.
		try {
			var parser = new INIParser();
			parser.Open(Application.persistentDataPath + "/korsour");
			int value = Enc.Code(parser.ReadValue(table, name, Enc.Code(defaultValue)));
			parser.Close();
			return value;
		}
		catch {
			Debug.LogWarning("LoadValueIni - is error");
			return 0;
		}
	}

	/// <summary>
	/// Uses the same read-and-recode pattern as the int overload. On any exception it returns
	/// false, whatever defaultValue was.
	/// </summary>
	private bool LoadValueIni(string table, string name, bool defaultValue)
	{
		try {
			var parser = new INIParser();
			parser.Open(Application.persistentDataPath + "/korsour");
			bool value = Enc.Code(parser.ReadValue(table, name, Enc.Code(defaultValue)));
			parser.Close();
			return value;
		}
		catch {
			Debug.LogWarning("LoadValueIni - is error");
			return false;
		}
	}

	/// <summary>
	/// When defaultValue is omitted, null is what goes through Enc.Code. On an exception the fixed
	/// message text is returned in place of a stored value.
	/// </summary>
	private string LoadValueIni(string table, string name, string defaultValue = null)
	{
		try {
			var parser = new INIParser();
			parser.Open(Application.persistentDataPath + "/korsour");
			string value = Enc.Code(parser.ReadValue(table, name, Enc.Code(defaultValue)));
			parser.Close();
			return value;
		}
		catch {
			Debug.LogWarning("LoadValueIni - is error");
			return "error during the load";
		}
	}

	/// <summary>
	/// Writes the Enc.Code form of newValue under table and name exactly as passed. A failure is
	/// logged and swallowed, so the caller gets no result to check.
	/// </summary>
	private void SaveValueIni(string table, string name, int newValue)
	{
		try {
			var parser = new INIParser();
			parser.Open(Application.persistentDataPath + "/korsour");
			parser.WriteValue(table, name, Enc.Code(newValue));
			parser.Close();
		}
		catch {
			Debug.LogWarning("SaveValueIni - is error");
		}
	}

	/// <summary>
	/// Uses the same write pattern as the int overload, but for a bool value.
	/// </summary>
	private void SaveValueIni(string table, string name, bool newValue)
	{
		try {
			var parser = new INIParser();
			parser.Open(Application.persistentDataPath + "/korsour");
			parser.WriteValue(table, name, Enc.Code(newValue));
			parser.Close();
		}
		catch {
			Debug.LogWarning("SaveValueIni - is error");
		}
	}

	/// <summary>
	/// Uses the same write pattern as the int overload, but for a string value.
	/// </summary>
	private void SaveValueIni(string table, string name, string newValue)
	{
		try
		{
			var parser = new INIParser();
			parser.Open(Application.persistentDataPath + "/korsour");
			parser.WriteValue(table, name, Enc.Code(newValue));
			parser.Close();
		}
		catch
		{
			Debug.LogWarning("SaveValueIni - is error");
		}
	}


	// COMPLEX OUTPUT AND INPUT METHODS
	/// <summary>
	/// Сохранить значение по выбранному полю.
	/// </summary>
	/// <param name="field">
	/// Поле.
	/// <see cref="Files.SaveField"/>
	/// </param>
	/// <remarks>
	/// Перебирает возможные поля для сохранения, записывает значение в соответствующую переменную из .ini формата, иначе ошибка.
	/// Данный метод объединяет собой все методы сохранения, таким образом вызывается один раз из места, необходм. для записи.
	/// </remarks>
	public static void SaveValueIni(SaveField field)
	{
		// Writes the single key chosen by field, taking its current value from the live objects
		// and controls. Section and key names are encoded the same way LoadAllIni encodes them
		// when reading, so the literals on both sides must stay identical or the value will not be
		// found on the next load.
		try
		{
			var parser = new INIParser();
			parser.Open(Application.persistentDataPath + "/korsour");
			// Every SaveField member has a case. A value outside the enum, such as (SaveField)99,
			// matches none of them, so the file is opened and closed without any write.
			switch (field)
			{
				case SaveField.activeLevels:							// 'проводка' активн. уровней
					parser.WriteValue(Enc.Code("Base"), Enc.Code("activeLevels"), Enc.Code(Base.ActiveLevels));
					break;
				case SaveField.lastEnterDate:							// 'проводка' даты входа в приложение
					parser.WriteValue(Enc.Code("Base"), Enc.Code("lastEnterDate"), Enc.Code(Base.Instance.currentDate));
					break;
				case SaveField.isFreeRedPotion:							// 'проводка' бесплатного красного зелья
					parser.WriteValue(Enc.Code("Base"), Enc.Code("isFreeRedPotion"), Enc.Code(Hero.CurrentHero.isFreeRedPotion));
					break;
				case SaveField.isFreeGemChest:							// 'проводка' бесплатного сундука драгоценностей
					parser.WriteValue(Enc.Code("Base"), Enc.Code("isFreeGemChest"), Enc.Code(Hero.CurrentHero.isFreeGemChest));
					break;
				case SaveField.isFreeLives:								// 'проводка' бесплатных жизней
					parser.WriteValue(Enc.Code("Base"), Enc.Code("isFreeLives"), Enc.Code(Hero.CurrentHero.isFreeLives));
					break;
				case SaveField.timeWhenLivesNull:						// 'проводка' времени, когда жизней не было
					// LoadAllIni reads this key back as text and parses it as an invariant-culture
					// float. If parsing fails, the hero gets -1.
					parser.WriteValue(Enc.Code("Base"), Enc.Code("timeWhenLivesNull"), Enc.Code(Hero.CurrentHero.timeWhenLivesNull));
					break;
				case SaveField.money:									// 'проводка' денег
					parser.WriteValue(Enc.Code("Hero"), Enc.Code("money"), Enc.Code(Hero.CurrentHero.Info.Money));
					break;
				case SaveField.health:									// 'проводка' колич. хп
					parser.WriteValue(Enc.Code("Hero"), Enc.Code("health"), Enc.Code(Hero.CurrentHero.Info.Health));
					break;
				case SaveField.lives:									// 'проводка' колич. жизней
					parser.WriteValue(Enc.Code("Hero"), Enc.Code("lives"), Enc.Code(Hero.CurrentHero.Info.Lives));
					break;
				case SaveField.speed:									// 'проводка' скорости
					parser.WriteValue(Enc.Code("Skills"), Enc.Code("speed"), Enc.Code(Hero.CurrentHero.Info.Speed));
					break;
				case SaveField.redHp:									// 'проводка' +хп от кр. зелья
					parser.WriteValue(Enc.Code("Skills"), Enc.Code("redHp"), Enc.Code(Hero.CurrentHero.Info.RedHp));
					break;
				case SaveField.blueDuration:							// 'проводка' длительность синего зелья
					parser.WriteValue(Enc.Code("Skills"), Enc.Code("blueDuration"), Enc.Code(Hero.CurrentHero.Info.BlueDuration));
					break;
				case SaveField.greenDuration:							// 'проводка' длительность зеленого зелья
					parser.WriteValue(Enc.Code("Skills"), Enc.Code("greenDuration"), Enc.Code(Hero.CurrentHero.Info.GreenDuration));
					break;
				case SaveField.blueFactor:								// 'проводка' множителя урона от синего зелья
					parser.WriteValue(Enc.Code("Skills"), Enc.Code("blueFactor"), Enc.Code(Hero.CurrentHero.Info.BlueFactor));
					break;
				case SaveField.kunDistance:								// 'проводка' дистанции благословения кун
					parser.WriteValue(Enc.Code("Skills"), Enc.Code("kunDistance"), Enc.Code(Hero.CurrentHero.Info.kunDistance));
					break;
				case SaveField.kunPotion:								// 'проводка' дополнительного зелья от кун
					parser.WriteValue(Enc.Code("Skills"), Enc.Code("kunPotion"), Enc.Code(Hero.CurrentHero.Info.kunPotion));
					break;
				case SaveField.surDouble:								// 'проводка' двойного урона от сур
					parser.WriteValue(Enc.Code("Skills"), Enc.Code("surDouble"), Enc.Code(Hero.CurrentHero.Info.surDouble));
					break;
				case SaveField.livesUnlim:								// 'проводка' бесконеч. жизней
					parser.WriteValue(Enc.Code("Skills"), Enc.Code("livesUnlim"), Enc.Code(Hero.CurrentHero.Info.livesUnlim));
					break;
				case SaveField.scrollHealth1:							// 'проводка' уровня 1 свитка на +хп
					parser.WriteValue(Enc.Code("Skills"), Enc.Code("scrollHealth1"), Enc.Code(Scrolls.Health1));
					break;
				case SaveField.scrollHealth2:							// 'проводка' уровня 2 свитка на +хп
					parser.WriteValue(Enc.Code("Skills"), Enc.Code("scrollHealth2"), Enc.Code(Scrolls.Health2));
					break;
				case SaveField.scrollSwordsSpeed1:						// 'проводка' уровня 1 свитка на скор. мечей
					parser.WriteValue(Enc.Code("Skills"), Enc.Code("scrollSwordsSpeed1"), Enc.Code(Scrolls.SwordsSpeed1));
					break;
				case SaveField.redPotion:								// 'проводка' кол-ва кр. зелий
					// LoadAllIni restores these item counts by calling AddAmount on each item.
					parser.WriteValue(Enc.Code("Items"), Enc.Code("redPotion"), Enc.Code(Inventory.Instance[Item.Type.Red].Amount));
					break;
				case SaveField.bluePotion:								// 'проводка' кол-ва синих зелий
					parser.WriteValue(Enc.Code("Items"), Enc.Code("bluePotion"), Enc.Code(Inventory.Instance[Item.Type.Blue].Amount));
					break;
				case SaveField.greenPotion:								// 'проводка' кол-ва зелен. зелий
					parser.WriteValue(Enc.Code("Items"), Enc.Code("greenPotion"), Enc.Code(Inventory.Instance[Item.Type.Green].Amount));
					break;
				case SaveField.sur:										// 'проводка' кол-ва sur
					parser.WriteValue(Enc.Code("Items"), Enc.Code("sur"), Enc.Code(Inventory.Instance[Item.Type.Sur].Amount));
					break;
				case SaveField.kun:										// 'проводка' кол-ва kun
					parser.WriteValue(Enc.Code("Items"), Enc.Code("kun"), Enc.Code(Inventory.Instance[Item.Type.Kun].Amount));
					break;
				case SaveField.joystick:								// 'проводка' положения джойстика
					// The dropdown's selected index is what gets stored. LoadAllIni puts it back
					// into the same dropdown.
					parser.WriteValue(Enc.Code("Properties"), Enc.Code("joystick"), Enc.Code(Base.Instance.JoystickDrop.GetComponent<Dropdown>().value));
					break;
				case SaveField.volumeBack:								// 'проводка' громкости фона
					// Slider values are floats, and the int cast truncates toward zero. For
					// example, 73.9 is saved as 73 and 0.8 is saved as 0.
					parser.WriteValue(Enc.Code("Properties"), Enc.Code("volumeBack"), Enc.Code((int)Base.Instance.VolumeBackSlider.GetComponent<Slider>().value));
					break;
				case SaveField.volumeEffects:							// 'проводка' громкости эффектов
					parser.WriteValue(Enc.Code("Properties"), Enc.Code("volumeEffects"), Enc.Code((int)Base.Instance.VolumeEffectsSlider.GetComponent<Slider>().value));
					break;
				case SaveField.language:								// 'проводка' языка
					// The language comes from the Properties component on the Properties menu.
					parser.WriteValue(Enc.Code("Properties"), Enc.Code("language"), Enc.Code(UI.Instance.menus[(int)UI.Menu.Properties].GetComponent<Properties>().language));
					break;
				case SaveField.zoom:									// 'проводка' зума камеры
					// Zoom is truncated to an int in the same way as the volume sliders.
					parser.WriteValue(Enc.Code("Properties"), Enc.Code("zoom"), Enc.Code((int)Base.Instance.ZoomSlider.GetComponent<Slider>().value));
					break;
			}
			// Close is reached only when no case throws. An exception in any case jumps straight
			// to the log message.
			parser.Close();
		}
		catch
		{
			Debug.LogWarning("SaveValueIni - is error");
		}
	}

	// inventory
	/// <summary>
	/// Сохранить значение кол-ва айтема по id.
	/// </summary>
	/// <param name="id">
	/// Ид.
	/// <see cref="Item"/>
	/// </param>
	/// <remarks>
	/// В зависимости от id записывается кол-во айтемов соответственно. Вызывает метод SaveValueIni(SaveField field),
	/// передавая те enum-значения полей, которые предусмотрены(redPotion, bluePotion, greenPotion, sur, kun).
	/// </remarks>
	public static void SaveInventoryIni(int id)
	{
		// The ids follow Item.Type: Sur, Kun, Red, Green, Blue.
		SaveValueIni(new[] { SaveField.sur, SaveField.kun, SaveField.redPotion, SaveField.greenPotion, SaveField.bluePotion }[id]);
	}
	
	// properties
	/// <summary>
	/// Публичный метод для сохранения настроек. Вызывается любой класс(SaveField.<...>)
	/// </summary>
	public void SavePropertiesIni()
	{
		// Applies the dropdown and slider values to Base first, then writes the same five
		// Properties keys that the matching SaveValueIni(SaveField) cases write, but with one open
		// and close of the file.
		try
		{
			// записать настройки в core
			Base.Instance.SetJoystick(Base.Instance.JoystickDrop.GetComponent<Dropdown>().value);
			// Volumes and zoom are cast to int before they are applied, and cast again before they
			// are written, so Base and the file get the same whole number.
			Base.Instance.SetVolumeBack((int)Base.Instance.VolumeBackSlider.GetComponent<Slider>().value);
			Base.Instance.SetVolumeEffects((int)Base.Instance.VolumeEffectsSlider.GetComponent<Slider>().value);
			Base.Instance.SetZoom((int)Base.Instance.ZoomSlider.GetComponent<Slider>().value);

			// записать настройки в корсор
			var parser = new INIParser();
			parser.Open(Application.persistentDataPath + "/korsour");
			// These keys and their encoding must match the ones LoadPropertiesIni and LoadAllIni
			// read, or the settings come back as defaults.
			parser.WriteValue(Enc.Code("Properties"), Enc.Code("joystick"), Enc.Code(Base.Instance.JoystickDrop.GetComponent<Dropdown>().value));
			parser.WriteValue(Enc.Code("Properties"), Enc.Code("volumeBack"), Enc.Code((int)Base.Instance.VolumeBackSlider.GetComponent<Slider>().value));
			parser.WriteValue(Enc.Code("Properties"), Enc.Code("volumeEffects"), Enc.Code((int)Base.Instance.VolumeEffectsSlider.GetComponent<Slider>().value));
			// The language is taken from the Properties component on the Properties menu, the same
			// component that SetLanguage updates when loading.
			parser.WriteValue(Enc.Code("Properties"), Enc.Code("language"), Enc.Code(UI.Instance.menus[(int)UI.Menu.Properties].GetComponent<Properties>().language));
			parser.WriteValue(Enc.Code("Properties"), Enc.Code("zoom"), Enc.Code((int)Base.Instance.ZoomSlider.GetComponent<Slider>().value));
			parser.Close();
		}
		catch
		{
			Debug.LogWarning("SavePropertiesIni - is error");
		}
	}

	/// <summary>
	/// Загрузить настройки. Вызывается любой класс(вручную)
	/// </summary>
	public void LoadPropertiesIni()
	{
		// Applies the stored settings to Base and the language to the Properties menu. Unlike the
		// Properties block in LoadAllIni, it does not move the dropdown or sliders. A missing key
		// falls back to its DEFAULT_PROPERTIES constant.
		try
		{
			int value;
			string text;
			var parser = new INIParser();
			parser.Open(Application.persistentDataPath + "/korsour");

			// Each value is read in encoded form and then passed through Enc.Code again before
			// Base receives it.
			value = parser.ReadValue(Enc.Code("Properties"), Enc.Code("joystick"), Enc.Code(Constants.DEFAULT_PROPERTIES_JOYSTICK));
			Base.Instance.SetJoystick(Enc.Code(value));
			value = parser.ReadValue(Enc.Code("Properties"), Enc.Code("volumeBack"), Enc.Code(Constants.DEFAULT_PROPERTIES_VOLUME_BACK));
			Base.Instance.SetVolumeBack(Enc.Code(value));
			value = parser.ReadValue(Enc.Code("Properties"), Enc.Code("volumeEffects"), Enc.Code(Constants.DEFAULT_PROPERTIES_VOLUME_EFFECTS));
			Base.Instance.SetVolumeEffects(Enc.Code(value));
			// The language default here is DEFAULT_PROPERTIES_LANGUAGE. LoadAllIni uses the
			// literal auto for the same key.
			text = parser.ReadValue(Enc.Code("Properties"), Enc.Code("language"), Enc.Code(Constants.DEFAULT_PROPERTIES_LANGUAGE));
			UI.Instance.menus[(int)UI.Menu.Properties].GetComponent<Properties>().SetLanguage(Enc.Code(text));
			value = parser.ReadValue(Enc.Code("Properties"), Enc.Code("zoom"), Enc.Code(Constants.DEFAULT_PROPERTIES_ZOOM));
			Base.Instance.SetZoom(Enc.Code(value));
			parser.Close();
		}
		catch
		{
			Debug.LogWarning("LoadPropertiesIni - is error");
		}
	}
	
	/// <summary>
	/// Загружает все значения .ini при запуске игры (выполняется один раз за сеанс).
	/// </summary>
	private static void LoadAllIni()
	{
		// Runs once, from Start. It fills state in this order: Base flags, Hero, Skills, Items,
		// then Properties. A single try covers the whole block, so one failing step skips every
		// read after it, but the LoadPropertiesIni call after the catch still runs.
		try {
			int    integerValue;
			bool   boolValue;
			string stringValue;
			var    parser = new INIParser();

			// Every method in this class uses this same path. The load and save sides meet only
			// because they open the same file.
			parser.Open(Application.persistentDataPath + "/korsour");

			// Main

			integerValue              = parser.ReadValue(Enc.Code("Base"), Enc.Code("activeLevels"), Enc.Code(Constants.DEFAULT_BASE_ACTIVE_LEVELS));
			// ActiveLevels is static on Base, so it is set on the type and not through
			// Base.Instance.
			Base.ActiveLevels         = Enc.Code(integerValue);

			stringValue               = parser.ReadValue(Enc.Code("Base"), Enc.Code("lastEnterDate"), Enc.Code(Constants.DEFAULT_BASE_LAST_ENTER_DATE));
			// The stored date goes into currentDate. SaveValueIni(SaveField.lastEnterDate) writes
			// currentDate back under the same key.
			Base.Instance.currentDate = Enc.Code(stringValue);

			boolValue                 = parser.ReadValue(Enc.Code("Base"), Enc.Code("isFreeRedPotion"), Enc.Code(Constants.DEFAULT_BASE_IS_FREE_RED_POTION));
			Hero.CurrentHero.isFreeRedPotion = Enc.Code(boolValue);
			// A false flag means the free reward has already been taken, so its shop button on
			// the Shop menu is disabled and its timer shown.
			if (!Hero.CurrentHero.isFreeRedPotion)
			{
				UI.Instance.menus[(int)UI.Menu.Shop].GetComponent<Shop>().buttonFreeRed.GetComponent<Button>().interactable = false;
				Hero.CurrentHero.isFreeRedPotion = false;
				Base.Instance.FreeRedPotionTimer.SetActive(true);
			}
			// This follows the same pattern as the red potion. A false flag makes buttonFreeChest
			// non-interactable and turns on FreeChestTimer.
			boolValue                 = parser.ReadValue(Enc.Code("Base"), Enc.Code("isFreeGemChest"), Enc.Code(Constants.DEFAULT_BASE_IS_FREE_GEM_CHEST));
			Hero.CurrentHero.isFreeGemChest  = Enc.Code(boolValue);
			if (!Hero.CurrentHero.isFreeGemChest)
			{
				UI.Instance.menus[(int)UI.Menu.Shop].GetComponent<Shop>().buttonFreeChest.GetComponent<Button>().interactable = false;
				Hero.CurrentHero.isFreeGemChest = false;
				Base.Instance.FreeChestTimer.SetActive(true);
			}
			// When the flag is false, buttonFreeLives is disabled and FreeLivesTimer is activated,
			// in the same way as the other two free rewards.
			boolValue                 = parser.ReadValue(Enc.Code("Base"), Enc.Code("isFreeLives"), Enc.Code(Constants.DEFAULT_BASE_IS_FREE_LIVES));
			Hero.CurrentHero.isFreeLives     = Enc.Code(boolValue);
			if (!Hero.CurrentHero.isFreeLives)
			{
				UI.Instance.menus[(int)UI.Menu.Shop].GetComponent<Shop>().buttonFreeLives.GetComponent<Button>().interactable = false;
				Hero.CurrentHero.isFreeLives = false;
				Base.Instance.FreeLivesTimer.SetActive(true);
			}
			stringValue               = parser.ReadValue(Enc.Code("Base"), Enc.Code("timeWhenLivesNull"), Enc.Code(Constants.DEFAULT_BASE_TIME_WHEN_LIVES_NULL));
			// Stored text such as 12.5 becomes 12.5f, and text that does not parse gives -1.
			// InvariantCulture makes the parse expect a dot as the decimal separator whatever the
			// device locale is.
			Hero.CurrentHero.timeWhenLivesNull    = float.TryParse(Enc.Code(stringValue), NumberStyles.Float, CultureInfo.InvariantCulture, out float floatValue) ? floatValue : -1;

			// Hero

			integerValue              = parser.ReadValue(Enc.Code("Hero"), Enc.Code("money"), Enc.Code(Constants.DEFAULT_HERO_MONEY));
			// Money goes through SetMoney rather than a direct field assignment, and lives go
			// through SetLives further down.
			Hero.CurrentHero.SetMoney(Enc.Code(integerValue));
			integerValue              = parser.ReadValue(Enc.Code("Hero"), Enc.Code("health"), Enc.Code(Constants.DEFAULT_HERO_HEALTH));
			integerValue              = parser.ReadValue(Enc.Code("Hero"), Enc.Code("lives"), Enc.Code(Constants.DEFAULT_HERO_LIVES));
			Hero.CurrentHero.SetLives(Enc.Code(integerValue));

			// Skills

			integerValue              = parser.ReadValue(Enc.Code("Skills"), Enc.Code("speed"), Enc.Code(Constants.DEFAULT_SKILLS_SPEED));
			// Skill levels are assigned straight onto Hero.CurrentHero.Info, with no setter
			// between the file and the field.
			Hero.CurrentHero.Info.Speed         = Enc.Code(integerValue);
			integerValue              = parser.ReadValue(Enc.Code("Skills"), Enc.Code("redHp"), Enc.Code(Constants.DEFAULT_SKILLS_RED_HP));
			Hero.CurrentHero.Info.RedHp         = Enc.Code(integerValue);
			integerValue              = parser.ReadValue(Enc.Code("Skills"), Enc.Code("blueDuration"), Enc.Code(Constants.DEFAULT_SKILLS_BLUE_DURATION));
			Hero.CurrentHero.Info.BlueDuration  = Enc.Code(integerValue);
			integerValue              = parser.ReadValue(Enc.Code("Skills"), Enc.Code("blueFactor"), Enc.Code(Constants.DEFAULT_SKILLS_BLUE_FACTOR));
			Hero.CurrentHero.Info.BlueFactor    = Enc.Code(integerValue);
			integerValue              = parser.ReadValue(Enc.Code("Skills"), Enc.Code("greenDuration"), Enc.Code(Constants.DEFAULT_SKILLS_GREEN_DURATION));
			Hero.CurrentHero.Info.GreenDuration = Enc.Code(integerValue);
			boolValue                 = parser.ReadValue(Enc.Code("Skills"), Enc.Code("kunDistance"), Enc.Code(Constants.DEFAULT_SKILLS_KUN_DISTANCE));
			// The four kun and sur flags and livesUnlim are stored as bools and read with bool
			// defaults.
			Hero.CurrentHero.Info.kunDistance   = Enc.Code(boolValue);
			boolValue                 = parser.ReadValue(Enc.Code("Skills"), Enc.Code("kunPotion"), Enc.Code(Constants.DEFAULT_SKILLS_KUN_POTION));
			Hero.CurrentHero.Info.kunPotion     = Enc.Code(boolValue);
			boolValue                 = parser.ReadValue(Enc.Code("Skills"), Enc.Code("surDouble"), Enc.Code(Constants.DEFAULT_SKILLS_SUR_DOUBLE));
			Hero.CurrentHero.Info.surDouble     = Enc.Code(boolValue);
			boolValue                 = parser.ReadValue(Enc.Code("Skills"), Enc.Code("livesUnlim"), Enc.Code(Constants.DEFAULT_SKILLS_LIVES_UNLIM));
			Hero.CurrentHero.Info.livesUnlim    = Enc.Code(boolValue);
			// With unlimited lives, the life counter in TopGUI on the GUI menu is hidden.
			if (Hero.CurrentHero.Info.livesUnlim)
			{
				UI.Instance.menus[(int)UI.Menu.GUI].transform.Find("TopGUI").Find("Life").gameObject.SetActive(false);
			}
			boolValue                 = parser.ReadValue(Enc.Code("Skills"), Enc.Code("scrollHealth1"), Enc.Code(Constants.DEFAULT_SKILLS_SCROLL_HEALTH_1));
			// The scroll flags are static on Scrolls. They are written back by the scrollHealth1,
			// scrollHealth2 and scrollSwordsSpeed1 cases of SaveValueIni(SaveField).
			Scrolls.Health1                     = Enc.Code(boolValue);
			if (Scrolls.Health1)
			{
				// Each owned health scroll adds 1 on top of whatever HealthMax held before
				// loading. For example, with both Health1 and Health2 true, a HealthMax of 3
				// becomes 5.
				Hero.CurrentHero.Info.HealthMax += 1;
			}
			boolValue                 = parser.ReadValue(Enc.Code("Skills"), Enc.Code("scrollHealth2"), Enc.Code(Constants.DEFAULT_SKILLS_SCROLL_HEALTH_2));
			Scrolls.Health2                     = Enc.Code(boolValue);
			if (Scrolls.Health2)
			{
				Hero.CurrentHero.Info.HealthMax += 1;
			}
			boolValue                 = parser.ReadValue(Enc.Code("Skills"), Enc.Code("scrollSwordsSpeed1"), Enc.Code(Constants.DEFAULT_SKILLS_SCROLL_SWORDS_SPEED_1));
			// SwordsSpeed1 only sets the flag here. Nothing else in this method changes because of
			// it.
			Scrolls.SwordsSpeed1                = Enc.Code(boolValue);

			// Inventory

			integerValue              = parser.ReadValue(Enc.Code("Items"), Enc.Code("sur"), Enc.Code(Constants.DEFAULT_ITEMS_SUR));
			// Stored counts are added to what each item already holds. For example, a stored 2 on
			// an item holding 0 leaves it at 2.
			Inventory.Instance[Item.Type.Sur].AddAmount(Enc.Code(integerValue));
			integerValue              = parser.ReadValue(Enc.Code("Items"), Enc.Code("kun"), Enc.Code(Constants.DEFAULT_ITEMS_KUN));
			Inventory.Instance[Item.Type.Kun].AddAmount(Enc.Code(integerValue));
			integerValue              = parser.ReadValue(Enc.Code("Items"), Enc.Code("redPotion"), Enc.Code(Constants.DEFAULT_ITEMS_RED_POTION));
			Inventory.Instance[Item.Type.Red].AddAmount(Enc.Code(integerValue));
			integerValue              = parser.ReadValue(Enc.Code("Items"), Enc.Code("bluePotion"), Enc.Code(Constants.DEFAULT_ITEMS_BLUE_POTION));
			Inventory.Instance[Item.Type.Blue].AddAmount(Enc.Code(integerValue));
			integerValue              = parser.ReadValue(Enc.Code("Items"), Enc.Code("greenPotion"), Enc.Code(Constants.DEFAULT_ITEMS_GREEN_POTION));
			Inventory.Instance[Item.Type.Green].AddAmount(Enc.Code(integerValue));

			// Properties
			integerValue              = parser.ReadValue(Enc.Code("Properties"), Enc.Code("joystick"), Enc.Code(Constants.DEFAULT_PROPERTIES_JOYSTICK));
			// Each setting is applied to Base and also pushed into its UI control, so the dropdown
			// and sliders show the loaded values. SavePropertiesIni and SaveValueIni later read
			// these controls to save.
			Base.Instance.SetJoystick(Enc.Code(integerValue));
			Base.Instance.JoystickDrop.GetComponent<Dropdown>().value = Enc.Code(integerValue);
			integerValue              = parser.ReadValue(Enc.Code("Properties"), Enc.Code("volumeBack"), Enc.Code(Constants.DEFAULT_PROPERTIES_VOLUME_BACK));
			Base.Instance.SetVolumeBack(Enc.Code(integerValue));
			Base.Instance.VolumeBackSlider.GetComponent<Slider>().value = Enc.Code(integerValue);
			integerValue              = parser.ReadValue(Enc.Code("Properties"), Enc.Code("volumeEffects"), Enc.Code(Constants.DEFAULT_PROPERTIES_VOLUME_EFFECTS));
			Base.Instance.SetVolumeEffects(Enc.Code(integerValue));
			Base.Instance.VolumeEffectsSlider.GetComponent<Slider>().value = Enc.Code(integerValue);
			// The default here is the literal auto, not DEFAULT_PROPERTIES_LANGUAGE as in
			// LoadPropertiesIni.
			stringValue               = parser.ReadValue(Enc.Code("Properties"), Enc.Code("language"), Enc.Code("auto"));
			UI.Instance.menus[(int)UI.Menu.Properties].GetComponent<Properties>().SetLanguage(Enc.Code(stringValue));
			integerValue              = parser.ReadValue(Enc.Code("Properties"), Enc.Code("zoom"), Enc.Code(Constants.DEFAULT_PROPERTIES_ZOOM));
			Base.Instance.SetZoom(Enc.Code(integerValue));
			Base.Instance.ZoomSlider.GetComponent<Slider>().value = Enc.Code(integerValue);

			// close
			parser.Close();
			// After the file is closed, this writes back whatever language the Properties
			// component holds after SetLanguage, so the file ends up with that value even if the
			// key was missing.
			SaveValueIni(SaveField.language);
		}
		catch {
			// Only the log shows a failure. Values applied before the failing step stay in effect.
			Debug.LogWarning("LoadAllIni - is error");
		}
		// This runs even when the block above failed, and opens the file a second time to apply
		// the settings through Base. It depends on Instance having been set in Awake.
		Instance.LoadPropertiesIni();
	}
	
	/// <summary>
	/// Сохраняет деньги, жизни, хп для CurrentHero.
	/// </summary>
	public static void SaveHeroIni()
	{
		// Writes the three Hero keys with one open and close. It uses the same names and encoding
		// as the money, health and lives cases of SaveValueIni(SaveField).
		try {
			var parser = new INIParser();
			parser.Open(Application.persistentDataPath + "/korsour");
			parser.WriteValue(Enc.Code("Hero"), Enc.Code("money"), Enc.Code(Hero.CurrentHero.Info.Money));
			parser.WriteValue(Enc.Code("Hero"), Enc.Code("health"), Enc.Code(Hero.CurrentHero.Info.Health));
			parser.WriteValue(Enc.Code("Hero"), Enc.Code("lives"), Enc.Code(Hero.CurrentHero.Info.Lives));
			parser.Close();
		}
		catch {
			Debug.LogWarning("SaveHeroIni - is error");
		}
	}
}
