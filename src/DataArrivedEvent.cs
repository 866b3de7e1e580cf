/*
 * Handler shape for receiving a data array with its arrival time.
 */
using System;

namespace Jallatia
{
    public delegate void DataArrivedEvent(System.Array data, DateTime time);
}
