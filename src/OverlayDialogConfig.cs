/*
 * Display and animation times for three overlay dialog kinds (character, annotation and banner),
 * each with defaults of 3 and 0.5.
 */
using UnityEngine;

using LanvaTia.App.Core.Data;

[Manifest]
[DontSave]
public class OverlayDialogConfig : IGlobalData
{
    public CharacterDialogConfig character;
    public AnnotationDialogConfig annotation;
    public BannerDialogConfig banner;
}

public class CharacterDialogConfig
{
    public float displayTime = 3f;
    public float animationTime = 0.5f;
}

public class AnnotationDialogConfig
{
    public float displayTime = 3f;
    public float animationTime = 0.5f;
}

public class BannerDialogConfig
{
    public float displayTime = 3f;
    public float animationTime = 0.5f;
}
