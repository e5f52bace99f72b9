/*
 * Holds the view model's option sets: batch kinds, effect identifiers, error categories,
 * interpolation choices and resize units. None of the members has an explicit value, so each takes
 * its zero-based position, and inserting or moving a member changes the number of every member
 * after it.
 */
namespace IP2ViewModel
{
    /// <summary>
    /// NONE is declared last, so default(IP2BatchType) and an unassigned field read as LOADING, not
    /// NONE.
    /// </summary>
    internal enum IP2BatchType {
        LOADING,
        SAVING,
        TRANSORMING,
        NONE,
    }

    /// <summary>
    /// Members sit in contiguous runs of film effects, grain distortions and borders; NONE is zero
    /// and therefore the default value.
    /// </summary>
    internal enum IP2EFFECTS {
        NONE,
        // Effects
        KODAK_PLUS_X125,
        AGFA_APX_100,
        KODAK_PANATOM_X,
        POLA_PAN,
        PRINT_100,
        AGFA_OPTIMA,
        EPP_HIGH_CONTRAST_CYAN,
        EPP_HIGH_CONTRAST_BLUE,
        FUJI_PROVIAL_100F,
        FUJI_SENSIA,
        KODAK_E100S,
        OWN_VIOLET,
        LOMO_AGFA,
        LOMO_FUJI,
        LOMO_KONICA,
        TECHNICOLOR_PROCESS2STRIP,
        HELGA,
        TEJAS,
        KAIMAL,
        ALFRED,
        LUCIFER,
        VIOLET,
        JIMMY,
        LORD_KELVIN,
        X_PRO_II,
        SUTRO,
        LOMO_FI,
        APOLLO,
        EARLYBIRD,
        TOASTER,
        POPROCKET,
        YRL_1977,
        POLAROID,
        POLA600,
        HOLGA_SEPIA,
        WARM_GREEN,
        CYAN_SPOT,
        VIAN_CROSSED,
        SEPIA,
        //Distortions
        DISTORTION_GRAIN_REGULAR,
	    DISTORTION_GRAIN_FAT,
	    DISTORTION_GRAIN_FRACTAL,
        //Borders
	    BORDERS_FILM_0001,
        BORDERS_FILM_0002,
        BORDERS_FILM_0003,
        BORDERS_GRUNGE_0001,
        BORDERS_GRUNGE_0002,
        BORDERS_GRUNGE_0003,
        BORDERS_GRUNGE_0004,
        BORDERS_GRUNGE_0005,
        BORDERS_GRUNGE_0006,
        BORDERS_HOLGA_0001,
        BORDERS_HOLGA_0002,
        BORDERS_PICTUREFRAME_0001,
        BORDERS_POLAROID_0001,
        BORDERS_POLAROID_0002,
        BORDERS_WOODFRAME_0001,
        BORDERS_WOODFRAME_0002,
        BORDERS_WOODFRAME_0003,
        BORDERS_WOODFRAME_0004,
	    BORDERS_WOODFRAME_0005,
    }

    /// <summary>
    /// UNKNOWN is zero, so a defaulted error field reads as UNKNOWN.
    /// </summary>
    internal enum IP2Error {
        UNKNOWN,
        INITIALIZE_HDX4IMAGEPROCESSOR2,
        LOADING_IMAGE,
        SAVING_IMAGE,
        EXECUTING,
        BATCH
    }

    internal enum IP2INTERPOLATIONS {
        NEAREST,
        LINEAR,
        CUBIC2P_BSPLINE,
        CUBIC2P_CATMULLROM,
        CUBIC2P_B05C03,
        LANCZOS,
        LANCZOS_SMOOTH,
        LANCZOS_ANTIALIAS
    }

    internal enum IP2RESIZEPARAMS {
        PERCENT,
        PIXEL
    }
}
