using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

class Texture
{
    public string name; //Display name
    public Texture2D texture2d; //The resource
	
	//Constructors
	//Pass null or empty string for folder if no folder
	public Texture(string folder, string name)
    {
		// The folder is prepended as-is, so it must end in a separator, e.g. "Ships\\". On failure
		// the error is logged and texture2d stays null.
		try{
            this.name = name;
			//Try to load
            string assetPath = "Textures\\";

			//Check if we have a folder
			if (folder == null){assetPath +=    name;}
			else{assetPath +=	folder + name;}
			
			texture2d = Globals.contentManager.Load<Texture2D>(assetPath);
        }
        catch{Log.WriteToDebugLog("Failed to load texture: " + name);}
    }
}
