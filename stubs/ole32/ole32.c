/* Stand-in for ole32.dll (Windows COM runtime): CoInitialize/CoUninitialize as the converter's
   native wrappers call them. There is no COM here, so both only report success (S_OK). */

int CoInitialize(void *reserved) { (void)reserved; return 0; }

int CoUninitialize(void) { return 0; }
