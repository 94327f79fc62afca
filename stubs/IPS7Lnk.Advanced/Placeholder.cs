namespace IPS7Lnk.Advanced { }
