voice index pattern data (stand-in): English
