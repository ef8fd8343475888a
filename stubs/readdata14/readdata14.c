/* Stand-in for MICAPS's native diamond 14 reader readdata14.dll (ReadMicapsData14). */
