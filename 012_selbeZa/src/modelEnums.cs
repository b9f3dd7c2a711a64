/*
 * Defines enumerations for view filters, change events, undo commands, load combinations, write
 * modes, angle units, transforms and units of measure. Many members take implicit values from
 * their position, so reordering or inserting members changes the integers they convert to.
 */
using System;
using Newtonsoft.Json;

namespace selbeZa
{
    #region csiObject
    /// <summary>
    /// Values are powers of two that combine bitwise. Tutti = 15 equals 1|2|4|8, which covers all
    /// four views.
    /// </summary>
    [Flags]
    public enum csiViewObjects
    {
        None = 0,
        Piani = 1,
        CampiSolai = 2,
        Pannelli = 4,
        Corree = 8,
        Tutti = 15
    }

    public enum event_type
    { 
        changeProperty,
        removeObject,
        addObject
    }

    public enum typeUndoCommand
    {
        erase,          // cancella
        move,           // sposta
        move_vertex,    // sposta vertice 
        insert_vertex,  // aggiungi vertice
        remove_vertex,  // togli vertice
        change_property // cambia proprietà
    }

    public enum tCombinazione
    {
        qpermanente,
        frequente,
        rara,
        ultima,
        ultima_sismica
    };

    /// <summary>
    /// Because sola_lettura is -1, the default value 0 means normale, not read-only.
    /// </summary>
    public enum writeMode { sola_lettura = -1, normale = 0, automatico = 1, semi_automatico = 2 };

    public enum mAngle { rad, sessadec, cent};

    public enum trasformOp
    {
        translate = 0,
        rotateX = 1,
        rotateY = 2,
        rotateZ = 3,
        scale = 4
    }

    #endregion

    #region uSdM
    public enum uSdM
    {
        undefined = 0,
        /// <summary>
        /// After cm = 2 the values continue implicitly: m is 3, km 4, mq 5. Inserting a member
        /// anywhere shifts every value after it.
        /// </summary>
        mm = 1, cm = 2, m, km,
        mq, mc,
        inch, ft, yd, mi, cf, ftsq, kmq, ha,
        litri, litri_sec, m_sec, litri_min, litri_h, mc_h,
        litri_sec_ha, km_h, mm_sec, mm_gg, kg_sec, mc_sec, m_s2, cmq, mmq,
        g, N, kg, daN, kN, t, qli,
        kNm, daNm, tm, kgm, daNcm,
        kN_m, kg_m, kN_cm, kN_mq, kg_mq, MPa, kPa, Pa,
        N_cmq, N_mq, t_mq, daN_mq, N_mmq, kN_cmq,
        kN_mmq, kg_cmq, daN_cmq, kPa_m,
        kN_mc, kg_mc, mca, mmH2O, mmH2O_m, bar, atm, mbar,
        grado_sg, grado_sd, grado_c, rad,
        sec, min, ore, gg,
        mW, W, kW, MW, W_mq, W_mc, kWh, W_mK, mqK_W, mm_h,
        kcal, kcal_h, gradoc, gradoK, gradoF,
        anno, cm4, cm3, kJ_mc, mq_sec,
        V, Hz, amp, mc_ha,
        MJ, MJ_mq
    }
    public enum uSdM_Type
    {
        undefined = 0,
        lunghezza = 1,
        area = 2,
        volume = 3,
        massa = 4,
        energia = 5,
        pressione = 6,
        velocità = 7,
        portata = 8,
        temperatura = 9,
        angolo = 10,
        densità = 11,
        intensità = 12,
        perdita_carico = 13,
        carico = 14,
        potenza = 15
    }
    /// <summary>
    /// Members run from smallest to largest, not in uSdM order, so the values differ: here mm is 0,
    /// while uSdM.mm is 1.
    /// </summary>
    public enum uSdM_L
    {
        mm = 0, cm, inch, ft, yd,
        m, km, mi
    }

    public enum uSdM_S
    {
        mmq = 0, cmq, inchsq, ftsq, ydsq,
        mq, kmq, misq
    }

    public enum uSdM_V
    {
        cmc = 0, cu_in, dmc, cu_ft, cu_yd,
        mc
    }

    /// <summary>
    /// This enum mixes mass and force units, running from g = 0 to qli = 6.
    /// </summary>
    public enum uSdM_M
    {
        g = 0, N, kg, daN, kN, t, qli
    }

    public enum uSdM_P
    {
        kPa = 0, MPa, bar, kg_cmq,
        N_mq, t_mq, kN_cmq, atm, mca
    }

    public enum uSdM_E
    {
        J = 0, kJ, MJ, Wh, kWh, cal, kcal
    }
    #endregion
}
