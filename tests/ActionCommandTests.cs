using System;
using System.Collections.Generic;
using selbeZa;
using Xunit;

namespace tests
{
    public class ActionCommandTests
    {
        [Fact]
        public void Services_pass_the_command_to_the_installed_handler_and_return_its_answer()
        {
            csiComponent cmp = new csiComponent("");
            var seen = new List<csiActionCommand>();
            string query = "1";
            cmp.handleCommand = ac =>
            {
                seen.Add(ac);
                if (ac.cmd == csiActionCommand.cmdQUERY_YESNO) return new Dictionary<string, string> { { "Query", query } };
                if (ac.cmd == csiActionCommand.cmd_INPUT_NUMBER) return new Dictionary<string, string> { { "numero", "4" } };
                return null;
            };
            object sender = new object();

            Assert.True(csiActionCommand.ShowQueryYesNo(cmp, sender, "Continuare?"));
            query = "0";
            Assert.False(csiActionCommand.ShowQueryYesNo(cmp, sender, "Continuare?"));
            Assert.Equal(53, seen[0].cmd);
            Assert.Same(cmp, seen[0].component);
            Assert.Same(sender, seen[0].sender);
            Assert.Equal("Continuare?", seen[0].title);

            Assert.Equal("4", csiActionCommand.getInputNumber(cmp, sender, "Quantità", "[1;5]", "1", 250));
            csiActionCommand n = seen[2];
            Assert.Equal(76, n.cmd);
            Assert.Equal("[1;5]", n.range);
            Assert.Equal("1", n.text);
            Assert.Equal(250, n.width);

            Assert.Equal("", csiActionCommand.getInputString(cmp, sender, "Nome", ""));
        }

        [Fact]
        public void Without_a_handler_the_services_give_their_empty_answers()
        {
            csiComponent cmp = new csiComponent("");
            Assert.False(csiActionCommand.ShowQueryYesNo(cmp, null, "?"));
            Assert.True(csiActionCommand.CheckFlag(cmp, null, "GR.7", true));
            Assert.Equal("", csiActionCommand.OpenFileDialog(cmp, null, "Apri", "*.*", ""));
            Assert.Null(new csiActionCommand(cmp, null).switchCommand());
        }

        [Fact]
        public void Graphic_queries_go_to_the_CAD_handler()
        {
            csiComponent cmp = new csiComponent("");
            cmp.handleCommand = ac => { throw new InvalidOperationException(); };
            string z = "12.5";
            cmp.handleCommandCAD = ac => new Dictionary<string, string> { { "z", z } };

            Assert.Equal(12.5, csiActionCommand.getSurfaceZ(cmp, null, "TerraIn", 1, 2), 6);
            z = "IsNaN";
            Assert.True(double.IsNaN(csiActionCommand.getSurfaceZ(cmp, null, "TerraIn", 1, 2)));
        }
    }
}
