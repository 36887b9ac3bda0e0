/*
 * Starts the host, then runs console lines until input ends or the game quits.
 */
using System;
using UnityEngine;

Host.Start();
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    Host.Command(line);
}
