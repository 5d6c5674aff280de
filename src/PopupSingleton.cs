/*
 * Popup base of the gameplay tower control buttons group: the open state and the outside-click
 * hook of PopupController.
 */
public class PopupSingleton : PopupController
{
}
