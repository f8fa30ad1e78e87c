/*
 * Serializable modes for root motion: Z translation, XZ translation, or translation plus rotation.
 */
using System;

[Serializable]
public enum RootMotionComputationMode
{
    ZTranslation,
    XZTranslation,
    TranslationAndRotation
}
