/*
 * A popup that sets its title and body labels and then opens. Opening and closing also switch its
 * GameObject on and off after the base popup logic.
 */
using UnityEngine;

public class GeneralPopupController : NGUIPopupController
{
    public UILabel tittle;
    public UILabel content;

    public GeneralPopupController()
    {
    }

    /// <summary>
    /// Labels are filled before Open so the popup never appears with old text.
    /// </summary>
    public void Show(string tittle, string content)
    {
        this.tittle.text = tittle;
        this.content.text = content;
		Open ();
    }

    public override void Open()
    {
        base.Open();
        this.gameObject.SetActive(true);
    }

	public override void Close()
    {
        base.Close();
        this.gameObject.SetActive(false);
    }
}
