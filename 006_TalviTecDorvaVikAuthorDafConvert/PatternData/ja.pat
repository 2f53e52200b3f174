voice index pattern data (stand-in): Japanese
