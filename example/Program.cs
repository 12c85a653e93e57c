/*
 * Opens the three UIForms dialogs one after another and prints each one's confirmation flag and
 * results. Every dictionary key is a name for the person to pick, and its list is left empty. Main
 * waits on each modal dialog before going to the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UI;

namespace Example
{
    /// <summary>
    /// Plays the program that calls the dialogs: it hands in made-up names and prints what the person chose.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Windows Forms dialogs need a single-threaded apartment, and this attribute gives Main's
        /// thread one.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            var parameters = new Dictionary<string, ArrayList>
            {
                { "Mark", new ArrayList() }, { "Comments", new ArrayList() }, { "Height", new ArrayList() }
            };
            // The keys are given unsorted, and the tests expect the dialogs to list them sorted,
            // so the printed choice need not follow this order.
            var items = new Dictionary<string, ArrayList>
            {
                { "Door 2", new ArrayList() }, { "Door 1", new ArrayList() }, { "Window 1", new ArrayList() }
            };
            string parameter, value;
            ArrayList names;

            bool confirmed = UIForms.ParameterSelection(parameters, out parameter);
            Console.WriteLine("ParameterSelection: {0}, {1}", confirmed, parameter);

            confirmed = UIForms.InstanceSelection(items, out names, out value);
            Console.WriteLine("InstanceSelection: {0}, {1}, [{2}]", confirmed, value, string.Join(", ", names.ToArray()));

            confirmed = UIForms.typeSelection(items, out names, out value);
            Console.WriteLine("typeSelection: {0}, {1}, [{2}]", confirmed, value, string.Join(", ", names.ToArray()));
        }
    }
}
