/*
 * Shop menu hub. Each shop button plays the decide sound effect, shows a one-page tutorial the
 * first time its tutorial flag is unset, and then calls a callback set by the scene that owns the
 * menu. The weapon, armor and item shops share one flag, showShopTutrial. Whichever of those three
 * opens first shows UI_MANUAL_004, and the other two then skip it. The blacksmith, pawn, barter
 * and pet shops each have their own flag and text. The back button plays no sound and checks no
 * tutorial.
 */
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    public class ShopMainPanel : SingletonMonoBehaviour<ShopMainPanel> 
    {
        /// <summary>
        /// Each callback starts as an empty lambda, so a button tapped before wiring does nothing.
        /// The write-only setters below replace the handler rather than add to it.
        /// </summary>
        private System.Action _onTapWeaponShopButton = () => { };
        private System.Action _onTapArmorShopButton = () => { };
        private System.Action _onTapItemShopButton = () => { };
        private System.Action _onTapBlacksmithButton = () => { };
        private System.Action _onTapPawnShopButton = () => { };
        private System.Action _onTapBarterShopButton = () => { };
        private System.Action _onTapPetShopButton = () => { };
        private System.Action _onTapBackButton = () => { };

        public System.Action onTapWeaponShopButton
        {
            set { _onTapWeaponShopButton = value; }
        }

        public System.Action onTapArmorShopButton
        {
            set { _onTapArmorShopButton = value; }
        }

        public System.Action onTapItemShopButton
        {
            set { _onTapItemShopButton = value; }
        }

        public System.Action onTapBlacksmithButton
        {
            set { _onTapBlacksmithButton = value; }
        }

        public System.Action onTapPawnShopButton
        {
            set { _onTapPawnShopButton = value; }
        }

        public System.Action onTapBarterShopButton
        {
            set { _onTapBarterShopButton = value; }
        }

        public System.Action onTapPetShopButton
        {
            set { _onTapPetShopButton = value; }
        }

        public System.Action onTapBackButton
        {
            set { _onTapBackButton = value; }
        }

        public void AwakeSingleton()
        {
        }

        public void OnTapWeaponShopButton()
        {
            SoundManager.PlaySe(SeId.SE01_Decide);
            // The flag lives in GameData and is set right after the page is shown, so the page
            // appears only while the flag is still false.
            if (Singleton<GameDataManager>.Instance.GameData.shopTutrial.showShopTutrial == false)
            {
                // The tutorial panel gets a one-entry list, so the first tap on its button closes
                // it.
                SingletonMonoBehaviour<ShopTutrialPanel>.Instance.setTutrialText(
                    new System.Collections.Generic.List<string> {
                        Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.UI_MANUAL_004, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current)
                    }
                    );
                // Setting this shared flag also keeps the armor and item shops from showing the
                // tutorial.
                Singleton<GameDataManager>.Instance.GameData.shopTutrial.showShopTutrial = true;
            }
            // The callback runs in the same tap whether or not a tutorial page was shown.
            _onTapWeaponShopButton();
        }

        public void OnTapArmorShopButton()
        {
            SoundManager.PlaySe(SeId.SE01_Decide);
            // This is the same flag as the weapon and item shops, so opening this shop after
            // either of them skips UI_MANUAL_004.
            if (Singleton<GameDataManager>.Instance.GameData.shopTutrial.showShopTutrial == false)
            {
                SingletonMonoBehaviour<ShopTutrialPanel>.Instance.setTutrialText(
                    new System.Collections.Generic.List<string> {
                        Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.UI_MANUAL_004, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current)
                    }
                    );
                Singleton<GameDataManager>.Instance.GameData.shopTutrial.showShopTutrial = true;
            }
            // The callback runs whether or not the shared tutorial page was shown.
            _onTapArmorShopButton();
        }

        public void OnTapItemShopButton()
        {
            SoundManager.PlaySe(SeId.SE01_Decide);
            // This is the same shared flag as the weapon and armor shops; only the first of the
            // three shows the page.
            if (Singleton<GameDataManager>.Instance.GameData.shopTutrial.showShopTutrial == false)
            {
                SingletonMonoBehaviour<ShopTutrialPanel>.Instance.setTutrialText(
                    new System.Collections.Generic.List<string> {
                        Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.UI_MANUAL_004, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current)
                    }
                    );
                Singleton<GameDataManager>.Instance.GameData.shopTutrial.showShopTutrial = true;
            }
            _onTapItemShopButton();
        }

        public void OnTapBlacksmithButton()
        {
            SoundManager.PlaySe(SeId.SE01_Decide);
            // The blacksmith uses its own flag, showShopBlackSmithTutrial, and the UI_MANUAL_007
            // text, separate from every other shop.
            if (Singleton<GameDataManager>.Instance.GameData.shopTutrial.showShopBlackSmithTutrial == false)
            {
                SingletonMonoBehaviour<ShopTutrialPanel>.Instance.setTutrialText(
                    new System.Collections.Generic.List<string> {
                        Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.UI_MANUAL_007, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current)
                    }
                    );
                Singleton<GameDataManager>.Instance.GameData.shopTutrial.showShopBlackSmithTutrial = true;
            }
            _onTapBlacksmithButton();
        }

        public void OnTapPawnShopButton()
        {
            SoundManager.PlaySe(SeId.SE01_Decide);
            // The pawn shop has its own flag and the UI_MANUAL_005 text, so its page appears once
            // no matter which shops were opened before.
            if (Singleton<GameDataManager>.Instance.GameData.shopTutrial.showShopPawnTutrial == false)
            {
                SingletonMonoBehaviour<ShopTutrialPanel>.Instance.setTutrialText(
                    new System.Collections.Generic.List<string> {
                        Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.UI_MANUAL_005, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current)
                    }
                    );
                Singleton<GameDataManager>.Instance.GameData.shopTutrial.showShopPawnTutrial = true;
            }
            _onTapPawnShopButton();
        }

        public void OnTapBarterShopButton()
        {
            SoundManager.PlaySe(SeId.SE01_Decide);
            // The barter shop has its own flag and the UI_MANUAL_011 text.
            if (Singleton<GameDataManager>.Instance.GameData.shopTutrial.showShopBarterTutrial == false)
            {
                SingletonMonoBehaviour<ShopTutrialPanel>.Instance.setTutrialText(
                    new System.Collections.Generic.List<string> {
                        Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.UI_MANUAL_011, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current)
                    }
                    );
                Singleton<GameDataManager>.Instance.GameData.shopTutrial.showShopBarterTutrial = true;
            }
            _onTapBarterShopButton();
        }

        public void OnTapPetShopButton()
        {
            SoundManager.PlaySe(SeId.SE01_Decide);
            // The pet shop has its own flag and the UI_MANUAL_012 text.
            if (Singleton<GameDataManager>.Instance.GameData.shopTutrial.showShopPetTutrial == false)
            {
                SingletonMonoBehaviour<ShopTutrialPanel>.Instance.setTutrialText(
                    new System.Collections.Generic.List<string> {
                        Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.UI_MANUAL_012, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current)
                    }
                    );
                Singleton<GameDataManager>.Instance.GameData.shopTutrial.showShopPetTutrial = true;
            }
            _onTapPetShopButton();
        }

        public void OnTapBackButton()
        {
            // Unlike the shop buttons, back plays no sound effect and runs no tutorial check.
            _onTapBackButton();
        }
    }
}
