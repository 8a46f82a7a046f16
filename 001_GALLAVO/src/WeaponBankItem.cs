/*
 * Draws one row of the weapon bank HUD for a single weapon slot. The row shows the slot label,
 * highlights itself when the slot is the player's selected weapon, and holds a button that nudges
 * that weapon's angle offset. The owner calls Update each frame and draws in two passes:
 * DrawImages, then DrawText.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public class WeaponBankItem
{    
    StringBox sBoxWeaponName;
    Button buttonWeaponOffset;
    BitMap bitMapActiveWeapon;
    int weaponId;

    public WeaponBankItem(float px, float py, int weaponId, UiAlignment alignment)
    {
        this.weaponId = weaponId;

        bitMapActiveWeapon = new BitMap(px, py, 1, "button-active-weapon", UiAlignment.RIGHT_BOTTOM);
        // weaponId is zero-based and the label adds one, so slot 0 reads "Weapon 1".
        sBoxWeaponName = new StringBox(px - 16, py - 14, "Weapon " + (weaponId + 1), UIManager.dialogueTextColor, FontMgr.font12, alignment);
        // The first handler given is DecreaseWeaponOffset and the second is IncreaseWeaponOffset,
        // each a 15-unit step for this slot.
        buttonWeaponOffset = new Button(px - 235, py - 24, 1, "button-weapon-offset", "Left/right mouse to change weapon offset.", new ClickEvent(DecreaseWeaponOffset), new ClickEvent(IncreaseWeaponOffset), alignment, true);
    }

    void IncreaseWeaponOffset()
    {
        Globals.player.ChangeWeaponOffset(weaponId, 15.0f);
    }

    void DecreaseWeaponOffset()
    {
       Globals.player.ChangeWeaponOffset(weaponId, -15.0f);
    }

    public void Update()
    {
        buttonWeaponOffset.Update();
    }

    public void DrawImages()
    {
        if (Globals.player.selectedWeaponIndex == weaponId)
        {
            bitMapActiveWeapon.Draw();
        }
        // The button is drawn with the slot's current angleOffset, so weaponArray must hold an
        // entry at weaponId.
        buttonWeaponOffset.Draw(Globals.player.weaponArray[weaponId].angleOffset);
    }

    public void DrawText()
    {
        sBoxWeaponName.Draw();
    }
}
