using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


/// <summary>
/// This class handles ui containers
/// </summary>
public class UiContainer
{
    /// <summary>
    /// List of button objects
    /// </summary>
    private List<Button> buttonList;

    /// <summary>
    /// list of bitmaps
    /// </summary>
    private List<BitMap> bitMapList;

    /// <summary>
    /// List of button objects
    /// </summary>
    private List<ToggleButton> toggleButtonList;


    /// <summary>
    /// list of sliders
    /// </summary>
    private List<Slider> sliderList;


    /// <summary>
    /// list of String Boxes
    /// </summary>
    private List<StringBox> stringBoxList;


    /// <summary>
    /// Initialize it
    /// </summary>
    public UiContainer()
    {
        buttonList = new List<Button>();
        bitMapList = new List<BitMap>();
        toggleButtonList = new List<ToggleButton>();
        sliderList = new List<Slider>();
        stringBoxList = new List<StringBox>();
    }

    /// <summary>
    /// add a button to this container
    /// </summary>
    /// <param name="b">the button</param>
    /// <returns>the button</returns>
    public Button AddButton(Button b)
    {
        // The method returns the same instance it was given, so a caller can add a control and
        // keep a reference to it in one line.
        buttonList.Add(b);
        return buttonList.Last();
    }

    /// <summary>
    /// Adds a bit map to this container
    /// </summary>
    /// <param name="b">the bit map</param>
    /// <returns>the bitmap</returns>
    public BitMap AddBitMap(BitMap b)
    {
        bitMapList.Add(b);
        return bitMapList.Last();
    }

    /// <summary>
    /// add a button to this container
    /// </summary>
    /// <param name="b">the button</param>
    /// <returns>the button</returns>
    public ToggleButton AddToggleButton(ToggleButton b)
    {
        toggleButtonList.Add(b);
        return toggleButtonList.Last();
    }


    /// <summary>
    /// Add a slider
    /// </summary>
    /// <param name="s">slider</param>
    /// <returns>slider</returns>
    public Slider AddSlider(Slider s)
    {
        sliderList.Add(s);
        return sliderList.Last();
    }


    public StringBox AddStringBox(StringBox s)
    {
        stringBoxList.Add(s);
        return stringBoxList.Last();
    }


    /// <summary>
    /// update the container
    /// </summary>
    public void Update()
    {
        // Bitmaps and string boxes are drawn but never updated, so they take no input.
        foreach (Button b in buttonList)
            b.Update();

        foreach (ToggleButton b in toggleButtonList)
            b.Update();

        foreach (Slider s in sliderList)
            s.Update();
    }

    /// <summary>
    /// Draw everything in this container
    /// </summary>
    public void Draw()
    {
        // Immediate mode draws in call order, so bitmaps cover buttons, and toggles and sliders
        // cover both. With additive blending, black pixels leave the backdrop unchanged and
        // overlapping bright areas get brighter.
        Globals.spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive);
        foreach (Button b in buttonList)
            b.Draw();

        foreach (BitMap b in bitMapList)
            b.Draw();

        foreach (ToggleButton b in toggleButtonList)
            b.Draw();

        foreach (Slider s in sliderList)
            s.Draw();

        // This batch is closed before the string boxes, so text is drawn with the default Begin
        // settings rather than blended additively.
        Globals.spriteBatch.End();

        Globals.spriteBatch.Begin();
        foreach (StringBox s in stringBoxList)
            s.Draw();
        Globals.spriteBatch.End();
    }
}
