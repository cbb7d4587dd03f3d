/*
 * Keeps a shared registry of Unity SpriteAtlas objects by name, so a sprite is fetched by atlas
 * name and sprite name once AddAtlas has registered that atlas.
 */
using UnityEngine;
using UnityEngine.U2D;
using System.Collections.Generic;

namespace Runner
{
    public  class GameAtalasResource
    {
        private static GameAtalasResource instance;
        private Dictionary<string, SpriteAtlas> atlasDict = new Dictionary<string, SpriteAtlas>();
        /// <summary>
        /// The constructor is public, so other instances with their own dictionaries can exist
        /// apart from Instance.
        /// </summary>
        public GameAtalasResource()
        {


        }

        public static GameAtalasResource Instance
        {

            get
            {
                if (instance == null)
                {
                    instance = new GameAtalasResource();
                }

                return instance;
            }

        }
        public void AddAtlas(string name ,SpriteAtlas spAtlas)
        {
            // A duplicate name throws rather than replacing, so the first atlas registered under a
            // name stays.
            if (!atlasDict.ContainsKey(name))
            {
                atlasDict.Add(name, spAtlas);
            }
            else {

                throw new System.ArgumentException("key:" + name + " is exits!");
            }

        }

        public Sprite GetSprite(string atlasName, string spriteName)
        {

            if (atlasDict.ContainsKey(atlasName))
            {
                // The sprite name is not checked here; the result comes straight from
                // SpriteAtlas.GetSprite.
                return atlasDict[atlasName].GetSprite(spriteName);
                 
            }
            else
            {
                throw new System.ArgumentException("SpriteAtlas " + atlasName+ " is not exits !");
            }

        }



    }
}
