/*
 * Turns store purchase and shop selection events into game rewards, saved settings, on-screen
 * messages and analytics events. OnEnable subscribes four handlers to static events on IAPManager
 * and ShopManager, and OnDisable removes the same four. A successful purchase id goes through one
 * large switch that writes values under ES2 keys, shows a message through ShopManager and, for
 * most ids, sends an AndroidGoogleAnalytics event. Selecting a scarf in the shop writes its index
 * under "KeyTrail". A failed purchase only shows the error text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SIS
{
    /// <summary>
    /// The component has no fields and keeps no state of its own; everything it changes is written
    /// through ES2, DBManager or StartScript, so any number of enabled copies would each apply the
    /// same writes for one event.
    /// </summary>
    public class IAPListener : MonoBehaviour
    {
        /// <summary>
        /// Subscribes on every enable, so the handlers receive events only while this component is
        /// enabled; purchases that finish while it is disabled are not handled here.
        /// </summary>
        void OnEnable()
        {
            // Register for an event that carries a string parameter.
            // The string will be the id of the purchased item or an error.
            IAPManager.purchaseSucceededEvent += HandleSuccessfulPurchase;
            // Each += here must be matched by a -= in OnDisable; without it, the handler would be
            // added again on each enable and would run more than once per event.
            IAPManager.purchaseFailedEvent += HandleFailedPurchase;

            #region Shop Events

            //Listner events for Shop
            ShopManager.itemSelectedEvent += HandleSelectedItem;
            ShopManager.itemDeselectedEvent += HandleDeselectedItem;

            #endregion

        }
        /// <summary>
        /// Mirrors OnEnable one to one; any new subscription added there has to be removed here in
        /// the same way.
        /// </summary>
        void OnDisable()
        {
            // Unregister from an event that carries a string parameter.
            // The string will be the id of the purchased item or an error.
            IAPManager.purchaseSucceededEvent -= HandleSuccessfulPurchase;
            IAPManager.purchaseFailedEvent -= HandleFailedPurchase;

            #region Shop Events

            //Since Listners are subscribed to static events, make sure not to forget to unsubscribe.

            ShopManager.itemSelectedEvent -= HandleSelectedItem;
            ShopManager.itemDeselectedEvent -= HandleDeselectedItem;

            #endregion
        }

        /// <summary>
        /// Listens when IAPManger send succeded purchase event
        /// and gives the reward to user based on product purchased.
        /// You might want to change the quantities for each product
        /// based on your game theme and values.
        /// </summary>
        /// <param name="id">Identifier.</param>
        public void HandleSuccessfulPurchase(string id)
        {
            // The debug log is the only output that depends on IAPManager.isDebug; the switch
            // below runs the same way either way.
            if (IAPManager.isDebug)
                Debug.Log("IAPListener reports: HandleSuccessfulPurchase: " + id);
			// Every case writes an absolute value rather than adjusting a stored one, so when
			// several ids for the same key are handled, only the last one decides the stored
			// value. A null id, an empty id or any unlisted id falls through to the default case
			// and changes nothing.
			switch (id) {
			case "start_pack1":
				// start pack was purchased

			
				ES2.Save (true, "KeyStartedPack");
				// This is the only case that calls DBManager: it passes "scarf6" with 1 to
				// SetPurchase, then 3500 to IncreaseFunds for "coins" and 250 for "gems", after
				// first saving true under "KeyStartedPack".
				DBManager.SetPurchase ("scarf6", 1);
				DBManager.IncreaseFunds ("coins", 3500);
				DBManager.IncreaseFunds ("gems", 250);
				ShowMessage ("Started pack were added to your inventory!");

				// Hiding the start pack button comes after all rewards and the message, and no
				// other case touches StartScript.
				StartScript.Instant.HideStartpackBtn ();
				break;
			// The coin and gem cases only show a message and send an analytics event; no balance
			// or stored value is changed in these cases themselves.
			case "small_coins":
				ShowMessage ("1000 coins were added to your balance!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("Buy", "Small_1000", "Small_1000");

				break;
			case "big_coins":
				ShowMessage ("3500 coins were added to your balance!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("Buy", "Big_5300", "Big_5300");

				break;
			case "huge_coin":
				ShowMessage ("12000 coins were added to your balance!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("Buy", "huge_12000", "huge_12000");
				
				break;
			case "small_gem":
				ShowMessage ("50 Gems were added to your balance!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("Buy", "GemS", "GemS");


				break;
			case "medium_gem":
				ShowMessage ("175 Gems were added to your balance!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("Buy", "GemM", "GemM");
				break;
			case "huge_gem":
				ShowMessage ("1200 Gems were added to your balance!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("Buy", "GemHuge", "GemHuge");
				break;
			case "big_gem":
				ShowMessage ("550 Gems were added to your balance!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("Buy", "GemBig", "GemBig");
				break;

			// Stores false under "KeyAds", the only case that writes a bool other than the start
			// pack flag.
			case "remove_ads":
				ES2.Save (false, "KeyAds");
				ShowMessage ("Ads disabled!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("Buy", "RemoveAds", "RemoveAds");

				break;
			// "restore" only shows a message and sends no analytics event.
			case "restore":
				ShowMessage ("Restored transactions!");
				break;

			// "scarf6w" only shows a message: it sends no analytics event, and HandleSelectedItem
			// has no case for it.
			case "scarf6w": //Bullet
				ShowMessage ("Bullets were added to your inventory!");
				break;

			case "scarf1": //karate scarf
				ShowMessage ("Red star Scarf were added to your inventory!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("Scarf", "Scarf1", "Scarf1");
				break;

			case "scarf2": //red star scarf
				ShowMessage ("Red star Scarf were added to your inventory!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("Scarf", "RedStarScarf", "RedStarScarf");
				break;

			case "scarf3": //white star scarf
				ShowMessage ("White star Scarf were added to your inventory!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("Scarf", "WhiteScarf", "WhiteScarf");
				break;

			case "scarf4": //green scarf
				ShowMessage ("Green Scarf were added to your inventory!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("Scarf", "GreenScarf", "GreenScarf");
				break;

			case "scarf5": //black scarf
				ShowMessage ("Dark Scarf were added to your inventory!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("Scarf", "DarkScarf", "DarkScarf");
				break;

			case "scarf6": //colorful scarf
				ShowMessage ("Color full Scarf were added to your inventory!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("Scarf", "ColorScarf", "ColorScarf");
				break;

			#region Dart Cooldown

			// Each dart level saves a float under "keyNemTieu", falling from 0.7 at level 1 to 0.2
			// at level 10. The steps are 0.05 apart except between levels 2 and 3, which are 0.1
			// apart. For example, handling "drat_speed4" stores 0.5 whatever level was stored
			// before.
			case "drat_speed1":
				ES2.Save (0.7f, "keyNemTieu");
				ShowMessage ("Dart Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DratUpgrade", "DraftLv1", "DraftLv1");
				break;

			case "drat_speed2":
				ES2.Save (0.65f, "keyNemTieu");
				ShowMessage ("Dart Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DratUpgrade", "DraftLv2", "DraftLv2");
				break;

			case "drat_speed3":
				ES2.Save (0.55f, "keyNemTieu");
				ShowMessage ("Dart Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DratUpgrade", "DraftLv3", "DraftLv3");
				break;

			case "drat_speed4":
				ES2.Save (0.5f, "keyNemTieu");
				ShowMessage ("Dart Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DratUpgrade", "DraftLv4", "DraftLv4");
				break;

			case "drat_speed5":
				ES2.Save (0.45f, "keyNemTieu");
				ShowMessage ("Dart Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DratUpgrade", "DraftLv5", "DraftLv5");
				break;

			case "drat_speed6":
				ES2.Save (0.4f, "keyNemTieu");
				ShowMessage ("Dart Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DratUpgrade", "DraftLv6", "DraftLv6");
				break;

			case "drat_speed7":
				ES2.Save (0.35f, "keyNemTieu");
				ShowMessage ("Dart Cooldown reduction!");

				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DratUpgrade", "DraftLv7", "DraftLv7");
				break;

			case "drat_speed8":
				ES2.Save (0.3f, "keyNemTieu");
				ShowMessage ("Dart Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DratUpgrade", "DraftLv8", "DraftLv8");
				break;

			case "drat_speed9":
				ES2.Save (0.25f, "keyNemTieu");
				ShowMessage ("Dart Cooldown reduction!");

				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DratUpgrade", "DraftLv9", "DraftLv9");
				break;

			case "drat_speed10":
				ES2.Save (0.2f, "keyNemTieu");
				ShowMessage ("Dart Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DratUpgrade", "DraftLv10", "DraftLv10");
				break;

			#endregion

			#region Dash/Dragon

			// Dragon levels save a float under "KeyDash", falling from 16 at level 1 to 4 at level
			// 10. Steps are 1.5 or 1 apart, so "dragon5" stores 10.5 and "dragon6" stores 9.
			case "dragon1":
				ES2.Save (16f, "KeyDash");
				ShowMessage ("Dragon Dash skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DragonUpgrade", "DragonLv1", "DragonLv1");

				break;

			case "dragon2":
				ES2.Save (14.5f, "KeyDash");
				ShowMessage ("Dragon Dash skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DragonUpgrade", "DragonLv2", "DragonLv2");
				break;

			case "dragon3":
				ES2.Save (13f, "KeyDash");
				ShowMessage ("Dragon Dash skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DragonUpgrade", "DragonLv3", "DragonLv3");
				break;

			case "dragon4":
				ES2.Save (12f, "KeyDash");
				ShowMessage ("Dragon Dash skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DragonUpgrade", "DragonLv4", "DragonLv4");
				break;

			case "dragon5":
				ES2.Save (10.5f, "KeyDash");
				ShowMessage ("Dragon Dash skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DragonUpgrade", "DragonLv5", "DragonLv5");
				break;

			case "dragon6":
				ES2.Save (9f, "KeyDash");
				ShowMessage ("Dragon Dash skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DragonUpgrade", "DragonLv6", "DragonLv6");
				break;

			case "dragon7":
				ES2.Save (8f, "KeyDash");
				ShowMessage ("Dragon Dash skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DragonUpgrade", "DragonLv7", "DragonLv7");
				break;

			case "dragon8":
				ES2.Save (7f, "KeyDash");
				ShowMessage ("Dragon Dash skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DragonUpgrade", "DragonLv8", "DragonLv8");
				break;

			case "dragon9":
				ES2.Save (5.5f, "KeyDash");
				ShowMessage ("Dragon Dash skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DragonUpgrade", "DragonLv9", "DragonLv9");
				break;

			case "dragon10":
				ES2.Save (4f, "KeyDash");
				ShowMessage ("Dragon Dash skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("DragonUpgrade", "DragonLv10", "DragonLv10");
				break;
			#endregion

			#region Invisible

			// Invisible levels save a float under "KeyInvi", falling from 18 at level 1 to 5 at
			// level 10. Steps vary from 1 to 2.5, so "hidden8" stores 8.5 and "hidden9" stores 6.
			case "hidden1":
				ES2.Save (18f, "KeyInvi");
				ShowMessage ("Invisible skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("InviUpgrade", "InviLv_1", "InviLv_1");
				break;

			case "hidden2":
				ES2.Save (17f, "KeyInvi");
				ShowMessage ("Invisible skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("InviUpgrade", "InviLv_2", "InviLv_2");
				break;

			case "hidden3":
				ES2.Save (16f, "KeyInvi");
				ShowMessage ("Invisible skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("InviUpgrade", "InviLv_3", "InviLv_3");
				break;

			case "hidden4":
				ES2.Save (14.5f, "KeyInvi");
				ShowMessage ("Invisible skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("InviUpgrade", "InviLv_4", "InviLv_4");
				break;

			case "hidden5":
				ES2.Save (13f, "KeyInvi");
				ShowMessage ("Invisible skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("InviUpgrade", "InviLv_5", "InviLv_5");
				break;

			case "hidden6":
				ES2.Save (11.5f, "KeyInvi");
				ShowMessage ("Invisible skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("InviUpgrade", "InviLv_6", "InviLv_6");
				break;

			case "hidden7":
				ES2.Save (10f, "KeyInvi");
				ShowMessage ("Invisible skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("InviUpgrade", "InviLv_7", "InviLv_7");
				break;

			case "hidden8":
				ES2.Save (8.5f, "KeyInvi");
				ShowMessage ("Invisible skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("InviUpgrade", "InviLv_8", "InviLv_8");
				break;

			case "hidden9":
				ES2.Save (6f, "KeyInvi");
				ShowMessage ("Invisible skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("InviUpgrade", "InviLv_9", "InviLv_9");
				break;

			case "hidden10":
				ES2.Save (5f, "KeyInvi");
				ShowMessage ("Invisible skill Cooldown reduction!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("InviUpgrade", "InviLv_10", "InviLv_10");
				break;
			#endregion

			#region Lives

			// Lives levels save an int, not a float, under "KeyLive", running from 4 for "lives1"
			// up to 10 for "lives7", one more per level.
			case "lives1":
				ES2.Save (4, "KeyLive");
				ShowMessage ("Lives have been upgraded!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("livesUpgrade", "Live1", "Live1");
				break;
			case "lives2":
				ES2.Save (5, "KeyLive");
				ShowMessage ("Lives have been upgraded!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("livesUpgrade", "Live2", "Live2");
				break;
			case "lives3":
				ES2.Save (6, "KeyLive");
				ShowMessage ("Lives have been upgraded!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("livesUpgrade", "Live3", "Live3");
				break;
			case "lives4":
				ES2.Save (7, "KeyLive");
				ShowMessage ("Lives have been upgraded!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("livesUpgrade", "Live4", "Live4");
				break;
			case "lives5":
				ES2.Save (8, "KeyLive");
				ShowMessage ("Lives have been upgraded!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("livesUpgrade", "Live5", "Live5");
				break;
			case "lives6":
				ES2.Save (9, "KeyLive");
				ShowMessage ("Lives have been upgraded!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("livesUpgrade", "Live6", "Live6");
				break;
			case "lives7":
				ES2.Save (10, "KeyLive");
				ShowMessage ("Lives have been upgraded!");
				SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("livesUpgrade", "Live7", "Live7");
				break;
			#endregion
			// Ids that match no case are ignored without any message, so a product added to the
			// store needs its own case here before buying it has any effect in this handler.
			default:
				break;
			}
        }


        /// <summary>
        /// Used for every message in the success handler, so all of them go through ShopManager's
        /// static ShowMessage.
        /// </summary>
        void ShowMessage(string text)
        {
            // The message is shown only when GetInstance yields a live shop instance; otherwise it
            // is dropped without any other output.
            if (ShopManager.GetInstance())
                ShopManager.ShowMessage(text);
        }

        /// <summary>
        /// The error string is passed to the shop unchanged, with no logging and no analytics
        /// event, under the same instance check as ShowMessage.
        /// </summary>
        void HandleFailedPurchase(string error)
        {
            if (ShopManager.GetInstance())
                ShopManager.ShowMessage(error);
        }

        /// <summary>
        /// Maps a selected scarf id to an index under "KeyTrail", for example "scarf4" to 3. It
        /// runs on selection, not purchase, so it writes the index whether or not the purchase
        /// handler saw that id.
        /// </summary>
        void HandleSelectedItem(string id)
        {
            Debug.Log("asda");
              // There is no default case, so any id other than "scarf1" to "scarf6", including
              // "scarf6w" and every non-scarf id, leaves "KeyTrail" unchanged.
              switch (id)
            {
                // Indexes run from 0 for "scarf1" to 5 for "scarf6", so the stored index is always
                // one less than the number in the id.
                case "scarf1": //karate scarf
                    ES2.Save(0, "KeyTrail");
                    break;

                case "scarf2": //red star scarf
                    ES2.Save(1, "KeyTrail");
                    break;

                case "scarf3": //white star scarf
                    ES2.Save(2, "KeyTrail");
                    break;
                case "scarf4": //green scarf
                    ES2.Save(3, "KeyTrail");
                    break;
                case "scarf5": //dark scarf
                    ES2.Save(4, "KeyTrail");
                    break;
                case "scarf6": //colorful scarf
                    ES2.Save(5, "KeyTrail");
                    break;
            }

        }

        /// <summary>
        /// Deselection changes nothing saved; it only logs the id when IAPManager.isDebug is set,
        /// so a deselected scarf stays the value stored under "KeyTrail".
        /// </summary>
        void HandleDeselectedItem(string id)
        {
            if (IAPManager.isDebug)
                Debug.Log("Deselected: " + id);
        }
	}
}
