using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Provides the methods and data in-game help.
/// </summary>
public class Help : MonoBehaviour
{
	/// <summary>
	/// Скролбар вертикальный.
	/// </summary>
	/// <remarks>
	/// Появляется при выходе текста за рамки, иначе неактив.
	/// </remarks>
	public GameObject Scrollbar;

	/// <summary>
	/// Скролвью.
	/// </summary>
	/// <remarks>
	/// Область, в которую включен текст.
	/// </remarks>
	public GameObject ScrollView;

	/// <summary>
	/// Массив: тексты помощи.
	/// </summary>
	public GameObject[] HelpTexts;
	
	/// <summary>
	/// Массив: кнопки помощи.
	/// </summary>
	public GameObject[] HelpButtons;
	
	// отобразить выбранный текст помощи
	/// <summary>
	/// Отобразить выбранный текст помощи.
	/// </summary>
	/// <param name="id">
	/// Ид.
	/// </param>
	/// <remarks>
	/// Активирует выбранный элемент массива хелп текстов, отключает ускрол ренект. Деактивирует остальные элементы
	/// массива и включает остальные кнопки. С помощью фит-контроллера установит все необходимые размеры, и принудительно
	/// обновит его, вписав текст по ширине. Если определенный текст выходит за рамки, включиться скроллбар, иначе выключится.
	/// </remarks>
	public void ShowHelpText(int id)
	{
		// HelpTexts and HelpButtons are paired by index, so HelpButtons needs at least as many
		// entries as HelpTexts.
		for (int i = 0; i < HelpTexts.Length; i++)
		{
			HelpTexts[i].SetActive(false);
			HelpButtons[i].GetComponent<Button>().interactable = true;
		}
		// A value of 1 puts a vertical scrollbar at the top, so each text opens from its start.
		Scrollbar.GetComponent<Scrollbar>().value = 1f;
		HelpTexts[id].transform.parent.GetComponent<ScrollRect>().enabled = false;
		// The text is shown and its layout rebuilt at once, so the fitter has sized it to its
		// content and the height compared below is the text's real height.
		HelpTexts[id].SetActive(true);
		HelpTexts[id].GetComponent<ContentSizeFitter>().enabled = true;
		LayoutRebuilder.ForceRebuildLayoutImmediate(HelpTexts[id].GetComponent<RectTransform>());
		// The scrollbar is attached only when the text is taller than the view; otherwise it is
		// unlinked and hidden.
		if (HelpTexts[id].GetComponent<RectTransform>().rect.height > ScrollView.GetComponent<RectTransform>().rect.height)
		{
			Scrollbar.SetActive(true);
			ScrollView.GetComponent<ScrollRect>().verticalScrollbar = Scrollbar.GetComponent<Scrollbar>();
			ScrollView.GetComponent<ScrollRect>().content = HelpTexts[id].GetComponent<RectTransform>();
		}
		else
		{
			ScrollView.GetComponent<ScrollRect>().verticalScrollbar = null;
			Scrollbar.SetActive(false);
		}
		// The button for the page on display is made non-interactable, while the loop above
		// re-enabled all the others.
		HelpButtons[id].GetComponent<Button>().interactable = false;
	}
}
