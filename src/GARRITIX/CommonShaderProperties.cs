/*
 * Enumerates common shader texture property names, such as _MainTex, with Other covering the rest.
 */
using System;
using ProBuilder2.Common;

namespace GARRITIX
{
    [Serializable]
    public enum CommonShaderProperties
    {
        _MainTex,
        _BumpMap,
        _Cube,
        _DecalTex,
        _Detail,
        _ParallaxMap,
        Other
    }
}
