namespace Keysight.SA.InstConfInterfaces
{
    /// <summary>
    /// Product families of the signal analyzers. SA_X comes first, so an unset value means the
    /// generic X-Series family, as after PhysLicNamingConventions' reset.
    /// </summary>
    public enum ProductFamilyEnum
    {
        SA_X = 0,
        SA_MXA,
        SA_MAXA,
        SA_EXA,
        SA_CXA,
        SA_PXA,
        SA_EPM,
        SA_Field,
        SA_NFE,
        SA_EMXA,
        SA_PXE,
        SA_Legacy,
        SA_X_EOS,
    }
}
