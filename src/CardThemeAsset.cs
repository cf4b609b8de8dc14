/*
 * Holds one card theme as serialized lists of sprites, fonts and prefab transforms, and serves
 * them by enum key. Each lookup builds its dictionary lazily on first use by parsing every asset's
 * name into the matching enum value. Asset names must therefore equal enum member names exactly.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.CardEngine;
using TMPro;
using UnityEngine.UI;
using System;
using LanvaTia.App.Core.Event;
using Zenject;
using LanvaTia.App.Core.Data;
using LanvaTia.TrickBasedCardGame;
using LanvaTia.GameKit.VirtualGoods;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.App.Core;
using LanvaTia.Console;

[CreateAssetMenu(menuName = "CardTheme/Create")]
public class CardThemeAsset : ScriptableObject
{
    [HideInInspector]
    public List<Sprite> spritesTest = new List<Sprite>();
    [HideInInspector]
    public List<TMP_FontAsset> fontsTest = new List<TMP_FontAsset>();
    [HideInInspector]
    public List<Transform> objectsTest = new List<Transform>();

    public List<Sprite> sprites = new List<Sprite>();
    public List<TMP_FontAsset> fonts = new List<TMP_FontAsset>();
    public List<Transform> objects = new List<Transform>();

    /// <summary>
    /// These are filled lazily from the serialized lists and are not rebuilt once non-empty, so
    /// edits to the lists after the first lookup are not seen.
    /// </summary>
    Dictionary<SpriteKeys, Sprite> _sprites = new Dictionary<SpriteKeys, Sprite>();
    Dictionary<FontKeys, TMP_FontAsset> _fonts = new Dictionary<FontKeys, TMP_FontAsset>();
    Dictionary<ObjectKeys, Transform> _objects = new Dictionary<ObjectKeys, Transform>();

    void InitSprite()
    {
        if (_sprites.Count == 0)
        {
            foreach (Sprite item in sprites)
            {
                // Enum.Parse throws ArgumentException when a sprite's name matches no SpriteKeys
                // member. Add throws when two sprites parse to the same key, so a second sprite
                // with an already used name fails.
                SpriteKeys key = (SpriteKeys)Enum.Parse(typeof(SpriteKeys), item.name);
                _sprites.Add(key, item);
            }
        }
    }

    void InitFont()
    {
        if (_fonts.Count == 0)
        {
            foreach (TMP_FontAsset item in fonts)
            {
                FontKeys key = (FontKeys)Enum.Parse(typeof(FontKeys), item.name);
                _fonts.Add(key, item);
            }
        }
    }

    void InitObject()
    {
        if (_objects.Count == 0)
        {
            foreach (Transform item in objects)
            {
                ObjectKeys key = (ObjectKeys)Enum.Parse(typeof(ObjectKeys), item.name);
                _objects.Add(key, item);
            }
        }
    }

    public Sprite SpriteBy(SpriteKeys key)
    {
        InitSprite();
        // The indexer throws KeyNotFoundException when this theme has no sprite for key; it does
        // not return null.
        return _sprites[key];
    }
    public TMP_FontAsset FontBy(FontKeys key)
    {
        InitFont();
        return _fonts[key];
    }

    public Transform ObjectBy(ObjectKeys key)
    {
        InitObject();
        return _objects[key];
    }

    [ContextMenu("GenParam")]
    public void GenParam()
    {
    }

    [ContextMenu("UpdateParam")]
    public void UpdateParam()
    {
        foreach (Suit suit in suits)
        {

            int index = suits.IndexOf(suit);
        }
    }

    /// <summary>
    /// Creates a new four-suit list on every read.
    /// </summary>
    List<Suit> suits
    {
        get
        {
            return new List<Suit>()
            {
                new Suit("hearts"),
                new Suit("diamonds"),
                new Suit("clubs"),
                new Suit("spades")
            };
        }
    }
}
