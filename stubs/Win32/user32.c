/* Stand-in for the one Windows user32.dll function that StatusWindow calls; Windows is not on
   these machines, and Mono's Windows Forms draws a ListView's scroll bars itself, without window
   style bits. GetWindowLong answers no style bits, so StatusWindow sees no scroll bars. */
int GetWindowLong(void *hWnd, int nIndex)
{
    (void)hWnd;
    (void)nIndex;
    return 0;
}
