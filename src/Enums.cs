/*
 * Declares the enums for booking states, daily time slots and school types, labelling members with
 * Description attributes that hold their display text.
 */
using System.ComponentModel;

namespace wPostGet_All
{
    /// <summary>
    /// Values are explicit, so the stored numbers do not depend on member order. 1 is unused, and
    /// None carries an empty label.
    /// </summary>
    public enum Booking_State
    {
        [Description("")]
        None = 0,
        [Description("Réservation à confirmer")]
        ReservPending = 2,
        [Description("Réservation validée")]
        Reserved = 3,
        [Description("Badgeage")]
        Badg = 4,
        [Description("Anomalie")]
        Ano = 5,
        [Description("Créneau complet")]
        Full = 6,
        [Description("Suppression de la réservation")]
        CancelPending = 7,
        [Description("Inadapté")]
        NotEnrolable = 8,
        [Description("En chevauchement")]
        Overlap = 9,
        [Description("créneau Fermé")]
        Closed =10,
        [Description("Liste d'attente")]
        OnWaitingList = 11
    }

    /// <summary>
    /// Bit flags for daily slots; each combined value is an OR of the single slots, for example
    /// AMPM = AM | PM = 5.
    /// </summary>
    public enum PathType
    {
        /// <summary>
        /// The only PathType member without a Description.
        /// </summary>
        None = 0,

        [Description("Matin")]
        AM = 1,

        [Description("Mercredi midi")]
        N = 2,

        [Description("Après-midi")]
        PM = 4,

        /// <summary>
        /// AM2 and PM2 appear only in combinations that already contain AM, respectively PM.
        /// </summary>
        [Description("Deuxième passage le matin")]
        AM2 = 8,

        [Description("Deuxième passage l'après midi")]
        PM2 = 16,

        [Description("L/M/Me/J/V Matin, Mercredi midi")]
        AMN = AM | N,

        [Description("L/M/Me/J/V Matin, L/M/J/V Après-midi")]
        AMPM = AM | PM,

        [Description("L/M/J/V Après-midi, Mercredi midi")]
        NPM = N | PM,

        [Description("L/M/Me/J/V Matin, L/M/J/V Après-midi, Mercredi midi")]
        AMNPM = AM | N | PM,

        /// <summary>
        /// A slot is tested with a mask, e.g. (value &amp; PathType.PM) != 0. This member is
        /// 1|2|4|8 = 15, and AMAM2NPMPM2 is 31.
        /// </summary>
        [Description("L/M/Me/J/V Matin (2 fois), L/M/J/V Après-midi, Mercredi midi")]
        AMAM2NPM = AM | N | PM | AM2,

        [Description("L/M/Me/J/V Matin, L/M/J/V Après-midi (2 fois), Mercredi midi")]
        AMNPMPM2 = AM | N | PM | PM2,

        [Description("L/M/Me/J/V Matin (2 fois), L/M/J/V Après-midi (2 fois), Mercredi midi")]
        AMAM2NPMPM2 = AM | N | PM | AM2 | PM2,
    }
    /// <summary>
    /// None is 0, so an unset SchoolType field defaults to it.
    /// </summary>
    public enum SchoolType
    {
        [Description("(choix)")]
        None = 0,

        [Description("École")]
        School = 1,

        [Description("Collège")]
        MiddleSchool = 2,

        [Description("Lycée général et technologique")]
        GenHighSchool = 3,

        [Description("Lycée professionnel/agricole")]
        ProHighSchool = 4,

        [Description("Enseignement supérieur")]
        College = 5,
    }

}
