#!/bin/bash
# Installs what the project needs, builds it and runs all tests; the closing line is "N passed, N failed".
set -o pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
bash tools/install.sh || exit 1
dotnet build netOPAC.sln 2>&1 | tail -3
[ "${PIPESTATUS[0]}" = 0 ] || { echo "build failed"; echo "0 passed, 1 failed"; exit 1; }
bash stubs/mariadb/start.sh || { echo "0 passed, 1 failed"; exit 1; }
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
xvfb-run -a mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow -parallel none 2>&1 | tee /tmp/netopac-tests.log
rc=$?
sum=$(grep -E "Total: [0-9]+" /tmp/netopac-tests.log | tail -1)
total=$(echo "$sum" | sed -E 's/.*Total: ([0-9]+).*/\1/')
failed=$(echo "$sum" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
errors=$(echo "$sum" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
skipped=$(echo "$sum" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
[ -n "$total" ] || { echo "0 passed, 1 failed"; exit 1; }
echo "$((total - failed - errors - skipped)) passed, $((failed + errors)) failed"
[ "$rc" = 0 ] && [ "$((failed + errors))" = 0 ]
