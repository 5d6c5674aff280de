/*
 * Raises DateChanged when the calendar day changes while the game runs. The watching is not
 * written yet.
 */
using System;

namespace GALDETRO.Core
{
    public class DateChangeDetector
    {
        public event Action DateChanged;
    }
}
