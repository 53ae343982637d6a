/*
 * Dresses a vehicle's guns from its ship parameters. Init tints the main gun sign with the first
 * bullet type and both side signs with the second, then SetUpGun picks head and plinth sprites
 * from tables keyed by the advance gun set and indexed by gun level. Init must run first, since
 * SetUpGun reads the controller and resource data it stores. SetStateVehicleGun shows or hides all
 * six head and plinth objects together.
 */
using UnityEngine;

public class VehicleUI : MonoBehaviour, IVehicleUI {
    [SerializeField] private SpriteRenderer mainGunSign;

    [SerializeField] private SpriteRenderer sideGunLeftSign;

    [SerializeField] private SpriteRenderer sideGunRightSign;

    [SerializeField] private SpriteRenderer mainGunHead;

    [SerializeField] private SpriteRenderer mainGunPlinth;

    [SerializeField] private SpriteRenderer sideGunLeftHead;

    [SerializeField] private SpriteRenderer sideGunLeftPlinth;

    [SerializeField] private SpriteRenderer sideGunRightHead;

    [SerializeField] private SpriteRenderer sideGunRightPlinth;

    AbsVehicleController vehicleController;

    DataResource dataResource;

    public void Init(AbsVehicleController vehicleController) {
        this.vehicleController = vehicleController;
        // Cached here because SetUpGun reads the sprite tables from it.
        dataResource = DataController.instance.dataResource;

        // Slot 0 is the main gun and slot 1 the side guns, so both side signs share slot 1's
        // color.
        IdWeapon mainGunIdWeapon = vehicleController.infoParameterShip.GetBulletId(0);
        IdWeapon sideGunIdWeapon = vehicleController.infoParameterShip.GetBulletId(1);

        SetUpColorGun(mainGunIdWeapon, mainGunSign);
        SetUpColorGun(sideGunIdWeapon, sideGunLeftSign);
        SetUpColorGun(sideGunIdWeapon, sideGunRightSign);

        SetUpGun();
    }

    /// <summary>
    /// A weapon id outside the five ship bullet colors leaves the renderer's current color
    /// unchanged.
    /// </summary>
    public void SetUpColorGun(IdWeapon idWeapon, SpriteRenderer spriteGun) {
        switch (idWeapon) {
            case IdWeapon.BULLET_SHIP_BLUE:
                spriteGun.color = DataConfigLobby.COLOR_BLUE;
                break;

            case IdWeapon.BULLET_SHIP_YELLOW:
                spriteGun.color = DataConfigLobby.COLOR_YELLOW;

                break;

            case IdWeapon.BULLET_SHIP_GREEN:
                spriteGun.color = DataConfigLobby.COLOR_GREEN;
                break;

            case IdWeapon.BULLET_SHIP_PURPLE:
                spriteGun.color = DataConfigLobby.COLOR_PURPLE;

                break;

            case IdWeapon.BULLET_SHIP_PINK:
                spriteGun.color = DataConfigLobby.COLOR_PINK;
                break;
        }
    }

    public void SetUpGun() {
        IndexGunSet indexgunAdvance = vehicleController.infoParameterShip.idGunAdvance;

        // Level 1 uses sprite index 0 and level 2 uses index 1. Every other value, including 0 or
        // anything above 2, falls to index 2, so level 5 shows the index 2 sprites.
        int mainGunLv = vehicleController.infoParameterShip.GetNumberBullet(0);

        if (mainGunLv == 1) {
            mainGunPlinth.sprite = dataResource.lsMainGunPlinth[indexgunAdvance][0];
            mainGunHead.sprite = dataResource.lsMainGunHeads[indexgunAdvance][0];
        } else if (mainGunLv == 2) {
            mainGunPlinth.sprite = dataResource.lsMainGunPlinth[indexgunAdvance][1];
            mainGunHead.sprite = dataResource.lsMainGunHeads[indexgunAdvance][1];
        } else {
            mainGunPlinth.sprite = dataResource.lsMainGunPlinth[indexgunAdvance][2];
            mainGunHead.sprite = dataResource.lsMainGunHeads[indexgunAdvance][2];
        }

        int sideGunLv = vehicleController.infoParameterShip.GetNumberBullet(1);

        // Level 0 hides all four side gun parts. The other branches only swap sprites and don't
        // reactivate them, so parts hidden here stay hidden until something else turns them on.
        if (sideGunLv == 0) {
            sideGunLeftHead.gameObject.SetActive(false);
            sideGunLeftPlinth.gameObject.SetActive(false);
            sideGunRightHead.gameObject.SetActive(false);
            sideGunRightPlinth.gameObject.SetActive(false);
        } else if (sideGunLv == 1) {
            sideGunLeftHead.sprite = dataResource.lsSideGunHeads[indexgunAdvance][0];
            sideGunLeftPlinth.sprite = dataResource.lsSideGunPlinth[indexgunAdvance][0];
            sideGunRightHead.sprite = dataResource.lsSideGunHeads[indexgunAdvance][0];
            sideGunRightPlinth.sprite = dataResource.lsSideGunPlinth[indexgunAdvance][0];
        } else if (sideGunLv == 2) {
            sideGunLeftHead.sprite = dataResource.lsSideGunHeads[indexgunAdvance][1];
            sideGunLeftPlinth.sprite = dataResource.lsSideGunPlinth[indexgunAdvance][1];
            sideGunRightHead.sprite = dataResource.lsSideGunHeads[indexgunAdvance][1];
            sideGunRightPlinth.sprite = dataResource.lsSideGunPlinth[indexgunAdvance][1];
        } else {
            sideGunLeftHead.sprite = dataResource.lsSideGunHeads[indexgunAdvance][2];
            sideGunLeftPlinth.sprite = dataResource.lsSideGunPlinth[indexgunAdvance][2];
            sideGunRightHead.sprite = dataResource.lsSideGunHeads[indexgunAdvance][2];
            sideGunRightPlinth.sprite = dataResource.lsSideGunPlinth[indexgunAdvance][2];
        }
    }

    /// <summary>
    /// Covers heads and plinths only, not the color signs. Passing true also turns on side gun
    /// parts that SetUpGun hid at level 0.
    /// </summary>
    public void SetStateVehicleGun(bool state) {
        mainGunHead.gameObject.SetActive(state);
        mainGunPlinth.gameObject.SetActive(state);
        sideGunLeftHead.gameObject.SetActive(state);
        sideGunLeftPlinth.gameObject.SetActive(state);
        sideGunRightHead.gameObject.SetActive(state);
        sideGunRightPlinth.gameObject.SetActive(state);
    }
}
