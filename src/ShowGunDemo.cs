/*
 * Shows a preview of a gun set mounted on a vehicle, with exit and buy buttons. InitConstant must
 * run first: it wires the buttons and fills the object pool from dataResource. Init then looks up
 * the gun set, shows its title, and creates or reactivates the preview camera, background and
 * ship. Exit hides the preview, and buy passes the gun index back to the garage controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowGunDemo : MonoBehaviour
{
    [SerializeField]
    Button btnExit;
    [SerializeField]
    Button btnBuy;
    [SerializeField]
    Text txtTitle;
    [SerializeField]
    Text txtPrice;
    int indexGun;
    ShopDataGunSet gunSet;
    GarageController controller;

    [SerializeField]
    GameObject goPrefabCamShip;
    [SerializeField]
    GameObject goPrefabBgDemo;
    [SerializeField]
    AbsVehicleDemoController goPrefabShip;

    GameObject camShip;
    GameObject bgDemo;
    AbsVehicleDemoController shipController;

    public DataResourceInGame dataResource;

    public void InitConstant(GarageController garageController)
    {
        controller = garageController;
        btnExit.onClick.AddListener(OnClickExit);
        btnBuy.onClick.AddListener(OnClickBuy);

        // The pool is filled here so that bullets fired by the demo ship can be spawned.
        Singleton<ObjectPoolManager>.Instance.Init(dataResource);
    }

    public void Init(int idVehicle, int indexGun)
    {
        this.indexGun = indexGun;
        // indexGun is used both as the index into listDataGunSet and, cast, as the demo ship's
        // IndexGunSet.
        gunSet = DataController.instance.dataInput.listDataGunSet[indexGun];
        txtTitle.text = Localization.Get(gunSet.keyLocalizationName.ToString());


        string textPriceGun = null;

        if (textPriceGun != null)
        {
            txtPrice.text = textPriceGun.ToString();
        }
        else
        {
            txtPrice.text = Localization.Get(KeyLocalizationConfig.loading_lb_loading.ToString());
        }

        // The camera, background and ship are created only on the first Init and reused after
        // that, so repeated previews do not create more objects.
        if (camShip == null)
        {
            camShip = GameObject.Instantiate(goPrefabCamShip);
        }
        else
        {
            camShip.SetActive(true);
        }

        if (bgDemo == null)
        {
            bgDemo = GameObject.Instantiate(goPrefabBgDemo);
        }
        else
        {
            bgDemo.SetActive(true);
        }

        if (shipController == null)
        {
            shipController = GameObject.Instantiate(goPrefabShip);
            Vector3 v3Pos = Vector3.zero;
            // The ship is placed at y = -1.9 only when it is first created; reused ships keep
            // their position.
            v3Pos.y = -1.9f;
            shipController.transform.position = v3Pos;
        }
        else
        {
            shipController.mGameObj.SetActive(true);
        }

        // The gun is set before InitConstant and Init run on the ship.
        shipController.idGunDemo = (IndexGunSet)indexGun;
        shipController.InitConstant(idVehicle);
        shipController.Init();
    }

    public void OnClickExit()
    {
        AudioAssistant.Shot("UI_main_car");

        if (bgDemo != null)
        {
            bgDemo.SetActive(false);
        }
        if (shipController != null)
        {
            shipController.gameObject.SetActive(false);
        }

        // Hides the whole panel last, after the background and ship.
        this.gameObject.SetActive(false);
    }

    public void OnClickBuy()
    {
        AudioAssistant.Shot("UI_main_car");
        // The garage controller receives the index saved by the last Init.
        controller.ChooseGunSet(indexGun);
    }
}
