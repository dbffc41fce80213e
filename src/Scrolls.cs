using UnityEngine;

/// <summary>
/// Отвечает за скроллы. Скроллы это линия, по которой нужно пройти к сундуку с наградой. В случае успеха, мы будем обладать
/// улучшением(добавление +хп к хп, ускорение атаки) , в случае провала, мы не получим.
/// </summary>
public static class Scrolls
{
	/// <summary>
	/// Получить в свойство bool(получено ли улучшение, например добавить 1 хп)
	/// </summary>
	/// <value><c>true</c> если есть улучшение; в противном случае, <c>false</c>.</value>
	public static bool IsTaked { get; set; }

	/// <summary>
	/// Улучшение 1, где можно получить +1 хп.
	/// </summary>
	public static bool Health1 { get; set; }

	/// <summary>
	/// Улучшение 2, где можно получить +1 хп.
	/// </summary>
	public static bool Health2 { get; set; }

	/// <summary>
	/// Улучшение 3, где можно получить ускорение атаки мечей.
	/// </summary>
	public static bool SwordsSpeed1 { get; set; }
}
