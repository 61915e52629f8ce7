/* Stand-in for the RetailGraph application: it only waits until it is killed. */
#include <unistd.h>

int main(void)
{
    pause();
    return 0;
}
