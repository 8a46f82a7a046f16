/*
 * Loads a model through the shared content manager and stores it with its name; on failure the
 * error is logged and model stays null.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

public class Model3d
{
    public string name;
    public Model model;

    //Constructors
    public Model3d(string path, string name)
    {
        try
        {
            this.name = name;
            string assetPath = "Models\\" + path + name;
            model = Globals.contentManager.Load<Model>(assetPath);
        }
        catch { Log.WriteToDebugLog("Failed to load model: " + path + name); }
    }
}
