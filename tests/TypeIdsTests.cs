using selbeZa;
using Xunit;

namespace tests
{
    public class TypeIdsTests
    {
        [Fact]
        public void Check_results_carry_outcome_and_message()
        {
            csiCheck ok = csiCheck.getTrue();
            csiCheck ko = csiCheck.getFalse("Nome non assegnato");
            Assert.True(ok.bResult);
            Assert.False(ok.bQuery);
            Assert.False(ko.bResult);
            Assert.False(ko.bQuery);
            Assert.Equal("Nome non assegnato", ko.status);
        }

        [Fact]
        public void Each_object_type_has_one_id_under_every_spelling()
        {
            Assert.Equal(113, csiConstants.CSI_TERRITORIO);
            Assert.Equal(113, eTypeObj.OT_TERRITORIO);
            Assert.Equal(113, (int)ObjectTypes.Building_footprint);
            Assert.Equal(647, csiConstants.CSI_IRRIGATORE);
            Assert.Equal(csiType_Irrigo.csiAreaIrrigua, csiConstants.CSI_AREA_IRRIGUA);
            Assert.Equal(csiType_Irrigo.csiSettoreIrriguo, (int)selbeZaType.csiSettoreIrriguo);
            Assert.Equal(csiType_Irrigo.csiPozzettoIrriguo, (int)ObjectTypes.PozzettoIrriguo);
            Assert.Equal(csiType._CondottaIdrica, (int)ObjectTypes.CondottaIrrigua);
            Assert.Equal((int)selbeZaType.csiDistrettoIrriguo, (int)ObjectTypes.Distretto);
            Assert.Equal((int)selbeZaType.csiComizioIrriguo, (int)ObjectTypes.Comizio);
            Assert.Equal(400, (int)csiOType.oPiano);
            Assert.Equal(208, (int)eOT.UTI_FO);
            Assert.Equal(208, eTypeObj.OT_TERRENO);
            Assert.Equal(5026, (int)CSI_OBJTYPE.L_PROFILE);
            Assert.Equal(5026, csiDefine.OT_PROFILO);
            Assert.Equal(1002, csiDefine.OT_CONDOTTA);
            Assert.Equal(1004, csiDefine.OT_BACINO);
            Assert.Equal(156, csiDefine.OT_CONFIGURAZIONE);
            Assert.Equal(177, (int)objectType.tRDSimul);
            Assert.Equal(177, csiType_Irrigo.csiSimulazione);
        }

        [Fact]
        public void Paste_target_view_is_type_zero()
        {
            Assert.Equal(0, (int)ObjectTypes.ot_View);
        }

        [Fact]
        public void Command_codes_agree_across_spellings()
        {
            Assert.Equal((int)cmdMode.ID.dialogProperty, (int)csiAction.ACT_GOTOPROPERTY);
            Assert.Equal((int)cmdMode.ID.dialogProperty, (int)cmdType.cmd_modifica);
            Assert.Equal((int)cmdMode.ID.run, (int)csiAction.ACT_REFRESH);
            Assert.Equal((int)cmdMode.ID.run, (int)cmdType.cmd_extended);
            Assert.Equal((int)cmdMode.ID.dataList, (int)csiCommandType.cmDataList);
            Assert.Equal((int)cmdMode.ID.chart, (int)csiAction.ACT_GRAPH);
            Assert.Equal((int)CMD.ONRECALC, eCommandBarCode.CB_RECALC);
            Assert.Equal((int)reservedCommands.cmResult, eCommandBarCode.CB_RECALC);
        }
    }
}
