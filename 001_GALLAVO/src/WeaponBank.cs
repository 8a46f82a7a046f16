using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// Display of the player's three weapon slots.
/// </summary>
public static class WeaponBank
{
    static List<WeaponBankItem> items;

    public static void Initialize()
    {
        WeaponBank.items = new List<WeaponBankItem>();

        // Indices 0 to 2 are anchored to the bottom right, 54 units apart. A leading zero is not
        // octal in C#, so 048 is 48.
        WeaponBank.items.Add(new WeaponBankItem(477, 156, 0, UiAlignment.RIGHT_BOTTOM));
        WeaponBank.items.Add(new WeaponBankItem(477, 102, 1, UiAlignment.RIGHT_BOTTOM));
        WeaponBank.items.Add(new WeaponBankItem(477, 048, 2, UiAlignment.RIGHT_BOTTOM));
    }

    public static void Update()
    {
        foreach (WeaponBankItem item in items)
            item.Update();
    }

    public static void Draw()
    {
        // Images are drawn with additive blending in one batch. Text goes in a second batch with
        // default states, so it is not blended additively.
        Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

        int selectedIndex = Globals.player.selectedWeaponIndex;

        for (int a = 0; a < items.Count; a++)
            items[a].DrawImages();

        Globals.spriteBatch.End();


        Globals.spriteBatch.Begin();

        foreach (WeaponBankItem item in items)
            item.DrawText();

        Globals.spriteBatch.End();
    }
}
