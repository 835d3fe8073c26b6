/* Stand-in for Windows' user32 GetSystemMenu/EnableMenuItem, which home_Load calls and Mono lacks. */
void *GetSystemMenu(void *h, int r) { return h ? h : (void *)1; }
int EnableMenuItem(void *m, unsigned int id, unsigned int f) { return 0; }
