/*
 * Runs the shop scene, which consists of a main panel with seven shop buttons plus blacksmith,
 * evolve and result panels. Start binds each button to a Setup method. Each Setup method rebinds
 * the shared ShopShelfPanel singleton's onTapAction and onTapBack, loads one shelf type, then
 * requests the shelf panel, so the Setup method that ran last decides what a tap does. Tap
 * handlers call a shop system, then use its result to pick a sound and fill an OK dialog. The
 * blacksmith flow chains shelf, evolve source selection, evolve panel, cut-scene and result panel,
 * and ends back in SetupBlacksmith.
 */
using System;
using System.Collections;
using UnityEngine;
using CalviVio; 

namespace PRIVEREL {

  public class SceneShop : SceneBase
  {
    /// <summary>
    /// Waits one frame, then starts the Home background music.
    /// </summary>
    public override IEnumerator StartScene()
    {
      yield return 0;
      SoundManager.PlayBgm(BgmId.Home, false);
    }

    /// <summary>
    /// Waits for the common sprite bundle to finish loading before refreshing the medal amount on
    /// the shelf panel.
    /// </summary>
    public override IEnumerator LoadResourcesRoutine()
    {
      yield return StartCoroutine( SingletonMonoBehaviour<LocalResourceManager>.Instance.LoadBundleCommonSprite() );
      Debug.Log( " ---- SceneShop.LoadResourcesRoutine" );
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.UpdateMedalAmount();

      yield return 0;
    }
    
    /// <summary>
    /// Shows the main panel and assigns a handler to each of the seven shop buttons. The back
    /// button leaves the shop by requesting the Home scene.
    /// </summary>
    void Start()
    {
      Debug.Log( " ---- SceneShop.Start" );
      SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopMainPanel" );
      SingletonMonoBehaviour<ShopMainPanel>.Instance.onTapWeaponShopButton = SetupWeaponShop;
      SingletonMonoBehaviour<ShopMainPanel>.Instance.onTapArmorShopButton = SetupArmorAccessoryShop;
      SingletonMonoBehaviour<ShopMainPanel>.Instance.onTapItemShopButton = SetupItemShop;
      SingletonMonoBehaviour<ShopMainPanel>.Instance.onTapBlacksmithButton = SetupBlacksmith;
      SingletonMonoBehaviour<ShopMainPanel>.Instance.onTapPawnShopButton = SetupPawnShop;
      SingletonMonoBehaviour<ShopMainPanel>.Instance.onTapBarterShopButton = SetupBarterShop;
      SingletonMonoBehaviour<ShopMainPanel>.Instance.onTapPetShopButton = SetupPetShop;
      SingletonMonoBehaviour<ShopMainPanel>.Instance.onTapBackButton = () =>
      {
        SingletonMonoBehaviour<SceneChanger>.Instance.ChangeRequest( SceneId.Home );
      };
    }

    /// <summary>
    /// Tapping an item does nothing at all, with no sound and no dialog, when checkInventoryInShop
    /// returns false. Otherwise BuyItem's isSuccess picks the purchase or beep sound, and the
    /// result message is shown in both cases.
    /// </summary>
    void SetupWeaponShop()
    {
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.onTapAction = ( ShopShelfItemDetail detail ) =>
      {
        if( SingletonMonoBehaviour<CharaCheck>.Instance.checkInventoryInShop() )
        {
          var result = ShopSystem.BuyItem( detail.itemType, detail.itemId );
          if( result.isSuccess )
          {
            SoundManager.PlaySe( SeId.SE29_Purchase );
          }
          else
          {
            SoundManager.PlaySe( SeId.SE03_Beep );
          }
          SingletonMonoBehaviour<SimpleDialog>.Instance.RaycastPanelOn();
          StartCoroutine( SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine( result.message, DialogPanel.Type.OK, DialogPanel.Size.Normal ) );
        }
      };
      // The back handler returns to the main panel but leaves these bindings in place until the
      // next Setup call overwrites them.
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.onTapBack = () =>
      {
        SoundManager.PlaySe( SeId.SE02_Cancel );
        SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopMainPanel" );
      };
      // Both callbacks are assigned before the shelf loads and the panel switches, so the shelf
      // already has this shop's handlers when it appears.
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.LoadBef( ShopShelfType.Weapon );
      SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopShelfPanel" );
    }

    /// <summary>
    /// Follows the same flow as the weapon shop, including the inventory check and sound choice,
    /// but loads the ArmorAccessory shelf.
    /// </summary>
    void SetupArmorAccessoryShop()
    {
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.onTapAction = ( ShopShelfItemDetail detail ) =>
      {
        if( SingletonMonoBehaviour<CharaCheck>.Instance.checkInventoryInShop() )
        {
          var result = ShopSystem.BuyItem( detail.itemType, detail.itemId );
          if( result.isSuccess )
          {
            SoundManager.PlaySe( SeId.SE29_Purchase );
          }
          else
          {
            SoundManager.PlaySe( SeId.SE03_Beep );
          }
          SingletonMonoBehaviour<SimpleDialog>.Instance.RaycastPanelOn();
          StartCoroutine( SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine( result.message, DialogPanel.Type.OK, DialogPanel.Size.Normal ) );
        }
      };
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.onTapBack = () =>
      {
        SoundManager.PlaySe( SeId.SE02_Cancel );
        SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopMainPanel" );
      };
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.LoadBef( ShopShelfType.ArmorAccessory );
      SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopShelfPanel" );
    }

    /// <summary>
    /// Unlike the other buying shops, this one calls BuyConsumItem and passes detail.itemAmount, so
    /// the quantity comes from the tapped shelf detail.
    /// </summary>
    void SetupItemShop()
    {
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.onTapAction = ( ShopShelfItemDetail detail ) =>
      {
        if( SingletonMonoBehaviour<CharaCheck>.Instance.checkInventoryInShop() )
        {
          var result = ShopSystem.BuyConsumItem( detail.itemType, detail.itemId, detail.itemAmount );
          if( result.isSuccess )
          {
            SoundManager.PlaySe( SeId.SE29_Purchase );
          }
          else
          {
            SoundManager.PlaySe( SeId.SE03_Beep );
          }
          SingletonMonoBehaviour<SimpleDialog>.Instance.RaycastPanelOn();
          StartCoroutine( SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine( result.message, DialogPanel.Type.OK, DialogPanel.Size.Normal ) );
        }
      };
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.onTapBack = () =>
      {
        SoundManager.PlaySe( SeId.SE02_Cancel );
        SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopMainPanel" );
      };
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.LoadBef( ShopShelfType.Item );
      SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopShelfPanel" );
    }

    /// <summary>
    /// A tap starts PowerUpEquipmentRoutine as a coroutine, with no inventory check.
    /// SetupEvolveSourceSelect, SetupEvolveSuccessPanel and SetupEvolveFailedPanel also call this
    /// method to return here, which restores the blacksmith bindings.
    /// </summary>
    void SetupBlacksmith()
    {
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.onTapAction = ( ShopShelfItemDetail detail ) =>
      {
        StartCoroutine( PowerUpEquipmentRoutine( detail ) );
      };
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.onTapBack = () =>
      {
        SoundManager.PlaySe( SeId.SE02_Cancel );
        SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopMainPanel" );
      };
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.LoadBef( ShopShelfType.Blacksmith );
      SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopShelfPanel" );
    }

    /// <summary>
    /// Branches on the detail's content type. BlacksmithWeapon and BlacksmithArmor power up the
    /// item, BlacksmithEvolve moves to source selection, and any other type falls through and does
    /// nothing.
    /// </summary>
    IEnumerator PowerUpEquipmentRoutine( ShopShelfItemDetail detail )
    {
      if( detail.shopContentType == ShopContentType.BlacksmithWeapon || detail.shopContentType == ShopContentType.BlacksmithArmor )
      {
        // The power-up is keyed by the owned item's guid, not by its type and id.
        var result = ShopPowerUpSystem.PowerUpItem( detail.itemGuid );
        if( result.isSuccess )
        {
          SoundManager.PlaySe( SeId.SE01_Decide );
          // The touch guard stays on from here through the cut-scene load, the appear animation
          // and the shelf redraw.
          SingletonMonoBehaviour<CutSceneManager>.Instance.SetTouchGuard( true );
          yield return StartCoroutine( SingletonMonoBehaviour<CutSceneManager>.Instance.LoadRoutine( CutSceneId.ShopPowerUpItem ) );
          CutSceneItemShopPowerUpItem cutSceneItem = SingletonMonoBehaviour<CutSceneManager>.Instance.GetCutSceneItem( CutSceneId.ShopPowerUpItem ) as CutSceneItemShopPowerUpItem;
          cutSceneItem.Setup( detail.itemGuid );
          yield return StartCoroutine( SingletonMonoBehaviour<CutSceneManager>.Instance.PlayAnimationRoutine( CutSceneId.ShopPowerUpItem, "appear" ) );

          // The shelf is redrawn only after the appear animation has finished playing.
          SingletonMonoBehaviour<ShopShelfPanel>.Instance.ShopShelfItemDisp(); 
          SingletonMonoBehaviour<CutSceneManager>.Instance.SetTouchGuard( false );

          // If the power-up made the item evolvable, its shelf content is switched to
          // BlacksmithEvolve and the detail is set again with that type, so later taps on it can
          // reach the BlacksmithEvolve branch below. Otherwise the detail is only reloaded.
          if( GameDataEquipment.IsEvolveItem( detail.itemGuid ) )
          {
            ShopShelfContent content = SingletonMonoBehaviour<ShopShelfPanel>.Instance.GetShopShelfContent( detail.itemGuid );
            content.shopContentType = ShopContentType.BlacksmithEvolve;
            SingletonMonoBehaviour<ShopShelfPanel>.Instance.SetItemDetail( content.shopContentType, content.itemType, content.itemId, content.itemGuid );
            SingletonMonoBehaviour<ShopShelfPanel>.Instance.SetShelftypeInList( detail.itemGuid );
          }
          else
          {
            detail.Reload();
          }
        }else
        {
          SoundManager.PlaySe( SeId.SE03_Beep );
          // Reload turns the power-up button, disabled by the tap, back on.
          detail.Reload();
          // This dialog is opened at an offset of (0, -128, 0), and the routine waits for it,
          // unlike the other dialogs in this file, which are started without waiting.
          yield return StartCoroutine( SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine( result.message, DialogPanel.Type.OK, DialogPanel.Size.Normal, new Vector3( 0, -128, 0 ) ) );
        }
      }
      else if( detail.shopContentType == ShopContentType.BlacksmithEvolve )
      {
        // Source selection opens only if some item can serve as the evolve source; otherwise a
        // localized message explains why nothing happened.
        if( GameDataEquipment.ExistEvolveSourceItem( detail.itemGuid ) )
        {
          SoundManager.PlaySe( SeId.SE01_Decide );
          SetupEvolveSourceSelect( detail.itemGuid );
        }
        else
        {
          SoundManager.PlaySe( SeId.SE03_Beep );
          string message = CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedTextFromCurrentLanguage(TextId.ShopBlacksmithNotExistSourceItem );
          StartCoroutine( SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine( message, DialogPanel.Type.OK, DialogPanel.Size.Normal ) );
        }
      }
    }

    /// <summary>
    /// Both handlers capture baseItemGuid. Back returns to the blacksmith shelf rather than the
    /// main panel, and a tap takes the tapped item as the source and opens the evolve panel for the
    /// pair.
    /// </summary>
    void SetupEvolveSourceSelect( string baseItemGuid )
    {
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.onTapBack = () =>
      {
        SoundManager.PlaySe( SeId.SE02_Cancel );
        SetupBlacksmith();
      };
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.onTapAction = ( ShopShelfItemDetail detail ) =>
      {
        SoundManager.PlaySe( SeId.SE01_Decide );
        SetupEvolvePanel( baseItemGuid, detail.itemGuid );
      };
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.LoadBef( ShopShelfType.EvloveSourceSelect );
      SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopShelfPanel" );
    }

    /// <summary>
    /// Sells by item guid with no inventory check. After a successful sale the shelf is rebuilt
    /// through SetupPawnShopSecond; after a failed sale it keeps its current state.
    /// </summary>
    void SetupPawnShop()
    {
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.onTapAction = ( ShopShelfItemDetail detail ) =>
      {
        var result = ShopPawnSystem.SaleItem( detail.itemGuid );
        if( result.isSuccess )
        {
          SoundManager.PlaySe( SeId.SE30_Sale );
          StartCoroutine( SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine( result.message, DialogPanel.Type.OK, DialogPanel.Size.Normal ) );
          // The success dialog coroutine is started first, and the shelf is reloaded under it.
          SetupPawnShopSecond();
        }
        else
        {
          SoundManager.PlaySe( SeId.SE03_Beep );
          StartCoroutine( SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine( result.message, DialogPanel.Type.OK, DialogPanel.Size.Normal ) );
        }
      };
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.onTapBack = () =>
      {
        SoundManager.PlaySe( SeId.SE02_Cancel );
        SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopMainPanel" );
      };
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.LoadBef( ShopShelfType.Pawn );
      SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopShelfPanel" );
    }

    /// <summary>
    /// Binds the same sale and back handlers as SetupPawnShop but loads the Pawn shelf with Load
    /// instead of LoadBef. Its tap handler calls this method again, so each later sale reloads the
    /// shelf the same way.
    /// </summary>
    void SetupPawnShopSecond()
    {
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.onTapAction = ( ShopShelfItemDetail detail ) =>
      {
        var result = ShopPawnSystem.SaleItem( detail.itemGuid );
        if( result.isSuccess )
        {
          SoundManager.PlaySe( SeId.SE30_Sale );
          StartCoroutine( SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine( result.message, DialogPanel.Type.OK, DialogPanel.Size.Normal ) );
          SetupPawnShopSecond();
        }
        else
        {
          SoundManager.PlaySe( SeId.SE03_Beep );
          StartCoroutine( SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine( result.message, DialogPanel.Type.OK, DialogPanel.Size.Normal ) );
        }
      };
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.onTapBack = () =>
      {
        SoundManager.PlaySe( SeId.SE02_Cancel );
        SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopMainPanel" );
      };
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.Load( ShopShelfType.Pawn );
      SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopShelfPanel" );
    }

    /// <summary>
    /// Barter success is judged by result.code equal to ResultCodeBarter.None, not by isSuccess.
    /// Only on success are the detail and the Barter shelf reloaded; the message dialog opens on
    /// both outcomes.
    /// </summary>
    void SetupBarterShop()
    {
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.onTapAction = ( ShopShelfItemDetail detail ) =>
      {
        if( SingletonMonoBehaviour<CharaCheck>.Instance.checkInventoryInShop() )
        {
          var result = ShopBarterSystem.BarterItem( detail.itemType, detail.itemId );
          if( result.code == ShopBarterSystem.ResultCodeBarter.None )
          {
            SoundManager.PlaySe( SeId.SE29_Purchase );
            detail.Reload();
            SingletonMonoBehaviour<ShopShelfPanel>.Instance.Load( ShopShelfType.Barter );
          }
          else
          {
            SoundManager.PlaySe( SeId.SE03_Beep );
          }
          StartCoroutine( SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine( result.message, DialogPanel.Type.OK, DialogPanel.Size.Normal ) );
        }
      };
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.onTapBack = () =>
      {
        SoundManager.PlaySe( SeId.SE02_Cancel );
        SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopMainPanel" );
      };
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.LoadBef( ShopShelfType.Barter );
      SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopShelfPanel" );
    }

    /// <summary>
    /// Taps go to BuyOrPowerUpPet, which chooses between buying and powering up from the tapped
    /// content type.
    /// </summary>
    void SetupPetShop()
    {
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.onTapAction = BuyOrPowerUpPet;
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.onTapBack = () =>
      {
        SoundManager.PlaySe( SeId.SE02_Cancel );
        SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopMainPanel" );
      };
      SingletonMonoBehaviour<ShopShelfPanel>.Instance.LoadBef( ShopShelfType.Pet );
      SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopShelfPanel" );
    }

    /// <summary>
    /// For PetBuy, a successful purchase finds the shelf content by itemId, switches it to
    /// PetPowerUp and sets the detail again, so the same pet then offers a power-up instead of a
    /// purchase. The detail reloads after both purchase outcomes. For PetPowerUp, it reloads only
    /// on success. Other content types are ignored.
    /// </summary>
    void BuyOrPowerUpPet( ShopShelfItemDetail detail )
    {
      if( detail.shopContentType == ShopContentType.PetBuy )
      {
        var result = ShopPetBuySystem.BuyPet( detail.itemId );
        if( result.isSuccess )
        {
          ShopShelfContent content = SingletonMonoBehaviour<ShopShelfPanel>.Instance.GetShopShelfContentFromItemId( detail.itemId );
          content.shopContentType = ShopContentType.PetPowerUp;

          SingletonMonoBehaviour<ShopShelfPanel>.Instance.SetItemDetail
          (
            content.shopContentType,
            content.itemType,
            content.itemId,
            content.itemGuid
          );
          SoundManager.PlaySe( SeId.SE29_Purchase );
          SingletonMonoBehaviour<SimpleDialog>.Instance.RaycastPanelOn();
          StartCoroutine( SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine( result.message, DialogPanel.Type.OK, DialogPanel.Size.Normal ) );
        }
        else
        {
          SoundManager.PlaySe( SeId.SE03_Beep );
          SingletonMonoBehaviour<SimpleDialog>.Instance.RaycastPanelOn();
          StartCoroutine( SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine( result.message, DialogPanel.Type.OK, DialogPanel.Size.Normal ) );
        }
        detail.Reload();
      }
      else if( detail.shopContentType == ShopContentType.PetPowerUp )
      {
        var result = ShopPetPowerUpSystem.PowerUpPet( detail.itemId );

        if( result.isSuccess )
        {
          SoundManager.PlaySe( SeId.SE31_PetLevelUp );
          SingletonMonoBehaviour<SimpleDialog>.Instance.RaycastPanelOn();
          StartCoroutine( SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine( result.message, DialogPanel.Type.OK, DialogPanel.Size.Normal ) );
          detail.Reload();
        }
        else
        {
          SoundManager.PlaySe( SeId.SE03_Beep );
          SingletonMonoBehaviour<SimpleDialog>.Instance.RaycastPanelOn();
          StartCoroutine( SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine( result.message, DialogPanel.Type.OK, DialogPanel.Size.Normal ) );
        }
      }
    }


    /// <summary>
    /// Back returns to source selection for the same base item. The evolve button calls EvolveItem
    /// with the captured base and source guids, and the panel is set up with that same pair before
    /// it is shown.
    /// </summary>
    void SetupEvolvePanel( string baseItemGuid, string sourceItemGuid )
    {
      SingletonMonoBehaviour<ShopEvolvePanel>.Instance.onTapBackButton = () =>
      {
        SoundManager.PlaySe( SeId.SE02_Cancel );
        SetupEvolveSourceSelect( baseItemGuid );
      };
      SingletonMonoBehaviour<ShopEvolvePanel>.Instance.onTapEvolveButton = () =>
      {
        var result = ShopEvolveSystem.EvolveItem( baseItemGuid, sourceItemGuid );
        // isError being false does not mean the evolution succeeded. EvolveEquipmentRoutine checks
        // for code EvolveSuccess to choose between the success and failed animations and panels.
        if( result.isError == false )
        {
          SoundManager.PlaySe( SeId.SE01_Decide );
          StartCoroutine( EvolveEquipmentRoutine( result ) );
        }
        else
        {
          SoundManager.PlaySe( SeId.SE03_Beep );
          // On an error the panel is set up again with the same pair and stays open behind the
          // message dialog.
          SingletonMonoBehaviour<ShopEvolvePanel>.Instance.Setup( baseItemGuid, sourceItemGuid );
          StartCoroutine( SingletonMonoBehaviour<SimpleDialog>.Instance.OpenRoutine( result.message, DialogPanel.Type.OK, DialogPanel.Size.Normal ) );
        }
      };
      SingletonMonoBehaviour<ShopEvolvePanel>.Instance.Setup( baseItemGuid, sourceItemGuid );
      SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopEvolvePanel" );
    }

    /// <summary>
    /// Loads the evolve cut-scene, fills it with the base and source type and id, then plays
    /// appear. It then plays either success or failed, and finally out. The result panel is
    /// requested before out plays.
    /// </summary>
    System.Collections.IEnumerator EvolveEquipmentRoutine( ShopEvolveSystem.EvolvedItemResult result )
    {
      SingletonMonoBehaviour<CutSceneManager>.Instance.SetTouchGuard( true );
      yield return StartCoroutine( SingletonMonoBehaviour<CutSceneManager>.Instance.LoadRoutine( CutSceneId.ShopEvolveItem ) );
      CutSceneItemShopEvolveItem cutSceneItem = SingletonMonoBehaviour<CutSceneManager>.Instance.GetCutSceneItem( CutSceneId.ShopEvolveItem ) as CutSceneItemShopEvolveItem;
      cutSceneItem.Setup
      (
        result.baseItemType,
        result.baseItemId,
        result.sourceItemType,
        result.sourceItemId
      );

      // Here the touch guard covers only the cut-scene load and setup; all animations below run
      // with it off.
      SingletonMonoBehaviour<CutSceneManager>.Instance.SetTouchGuard( false );
      yield return StartCoroutine( SingletonMonoBehaviour<CutSceneManager>.Instance.PlayAnimationRoutine( CutSceneId.ShopEvolveItem, "appear" ) );
      if( result.code == ShopEvolveSystem.ResultCodeEvolve.EvolveSuccess )
      {
        // The new item's guid goes to the cut-scene before the success animation plays.
        cutSceneItem.SetEvolvedItem( result.evolvedItem.guid );
        yield return StartCoroutine( SingletonMonoBehaviour<CutSceneManager>.Instance.PlayAnimationRoutine( CutSceneId.ShopEvolveItem, "success" ) );
        SetupEvolveSuccessPanel( result.evolvedItem.guid );
        yield return StartCoroutine( SingletonMonoBehaviour<CutSceneManager>.Instance.PlayAnimationRoutine( CutSceneId.ShopEvolveItem, "out" ) );
      }
      else
      {
        yield return StartCoroutine( SingletonMonoBehaviour<CutSceneManager>.Instance.PlayAnimationRoutine( CutSceneId.ShopEvolveItem, "failed" ) );
        // The failed panel receives the base item's guid, while the success panel receives the
        // evolved item's new guid.
        SetupEvolveFailedPanel( result.baseItemGuid );
        yield return StartCoroutine( SingletonMonoBehaviour<CutSceneManager>.Instance.PlayAnimationRoutine( CutSceneId.ShopEvolveItem, "out" ) );
      }
      yield return 0;
    }

    /// <summary>
    /// OK plays the decide sound and returns to the blacksmith shelf, which rebinds its tap and
    /// back handlers.
    /// </summary>
    void SetupEvolveSuccessPanel( string evolvedItemGuid )
    {
      SingletonMonoBehaviour<ShopEvolveSuccessPanel>.Instance.onTapOKButton = () =>
      {
        SoundManager.PlaySe( SeId.SE01_Decide );
        SetupBlacksmith();
      };
      SingletonMonoBehaviour<ShopEvolveSuccessPanel>.Instance.Setup( evolvedItemGuid );
      SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopEvolveSuccessPanel" );
    }

    /// <summary>
    /// OK returns to the blacksmith shelf without playing a sound.
    /// </summary>
    void SetupEvolveFailedPanel( string baseItemGuid )
    {
      SingletonMonoBehaviour<ShopEvolveFailedPanel>.Instance.onTapOKButton = () =>
      {
        SetupBlacksmith();
      };
      SingletonMonoBehaviour<ShopEvolveFailedPanel>.Instance.Setup( baseItemGuid );
      SingletonMonoBehaviour<PanelManager>.Instance.ChangeRequest( "ShopEvolveFailedPanel" );
    }
  }
} // namespace PRIVEREL
