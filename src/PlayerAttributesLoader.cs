using UnityEngine;

public class PlayerAttributesLoader : MonoBehaviour {

	public GameObject[] Ships;
	GameObject ship ;
	public GameObject SingleJoystick, DoubleJoystick;

	/// <summary>
	/// Variable used to choose joystick.
	/// </summary>
	private static bool isSingleJoystick=true;


	/// <summary>
	/// Selected gun numbers start at 1, so subtracting 1 gives the Ships index; a promo retry uses
	/// the discounted weapon's id instead.
	/// </summary>
	void Awake () {

		         // get Index of Selected Gun
		          int Index=PreferenceManager.getSelectedGun();
       Index=Index-1;
       if(Constants.retryWithPromoTank && Constants.discountedWeaponInfo!=null){
        Index=(int)Constants.discountedWeaponInfo.id-1;
        }

           // Retreive the ship according with corresponding index
           // and change it to active state.
		ship = Ships[Index];
		ship.SetActive(true);
     
     // Get attributes of selected ship
          print("Armor: "+ PreferenceManager.getAirGunStability(Index));
		// Apply to ship
		ship.GetComponent<HealthController>().health = PreferenceManager.getAirGunStability(Index);

          print("Fire Speed: "+ PreferenceManager.getAirGunZoom(Index));
		// Apply to HUD
		GameObject.Find("HUDCamera").GetComponent<tempEvent>().rateOfFire = PreferenceManager.getAirGunZoom(Index);	

          print("Damage: "+ PreferenceManager.getAirGunDamage(Index));

       print("Movment: "+ PreferenceManager.getAirGunCapacity(Index));
		// Capacity is added to the prefab's forward torque, not set in place of it.
		ship.GetComponent<ShipController>().forwardTorque += PreferenceManager.getAirGunCapacity(Index);

	}
	

	/// <summary>
	/// isSingleJoystick is a static always set to true, so the single joystick is always used.
	/// </summary>
	void Start () {

		if(isSingleJoystick){
			ship.GetComponent<DoubleJoyStickController>().enabled = false;
			NGUITools.SetActive(DoubleJoystick, false);
			ship.GetComponent<SingleJoyStickController>().enabled = true;
			NGUITools.SetActive(SingleJoystick, true);
		}
		else{
			ship.GetComponent<SingleJoyStickController>().enabled = false;
			NGUITools.SetActive(SingleJoystick, false);
			ship.GetComponent<DoubleJoyStickController>().enabled = true;
			NGUITools.SetActive(DoubleJoystick, true);
		}
	}
	

}
