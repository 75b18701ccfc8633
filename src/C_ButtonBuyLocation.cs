using Billing;
using UnityEngine;

/// <summary>
/// The button that buys the full game: a tap asks the store. Paid, the game is bought and saved
/// and LocationBuySuccesfull is raised; cancelled, LocationCancelledSuccesfull.
/// </summary>
public class C_ButtonBuyLocation : MonoBehaviour
{
    public delegate void CallBack();

    public static event CallBack LocationBuySuccesfull;
    public static event CallBack LocationCancelledSuccesfull;

    const string product = "full_game";

    void OnMouseDown()
    {
        Store.Purchase(product, paid =>
        {
            if (paid)
            {
                C_Game_Controller.Instance.levelBought = true;
                C_Game_Controller.Instance.SavePlayerPrefs();
                if (LocationBuySuccesfull != null) LocationBuySuccesfull();
            }
            else if (LocationCancelledSuccesfull != null) LocationCancelledSuccesfull();
        });
    }
}
