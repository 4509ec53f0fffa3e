# Sourced by test.sh and example.sh, with the database's name and any further SQL files to run:
# installs what a bare machine lacks, starts the Firebird 3 server on loopback, creates a fresh
# database from the shipped schema and exports its connection string, the setting that the tests
# and the example read.
missing=""
command -v isql-fb >/dev/null || missing="$missing firebird3.0-server"
command -v mono >/dev/null || missing="$missing mono-complete"
command -v xvfb-run >/dev/null || missing="$missing xvfb xauth"
if [ -n "$missing" ]; then
    apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi
/etc/init.d/firebird3.0 start
. /etc/firebird/3.0/SYSDBA.password
database=/var/lib/firebird/3.0/data/$1.fdb
rm -f "$database"
echo "CREATE DATABASE 'localhost:$database' USER 'SYSDBA' PASSWORD '$ISC_PASSWORD' DEFAULT CHARACTER SET UTF8;" | isql-fb -q
for script in "$(dirname "${BASH_SOURCE[0]}")/../src/Database/TrainingManager.sql" "${@:2}"; do
    isql-fb -q -b -user SYSDBA -password "$ISC_PASSWORD" "localhost:$database" -i "$script"
done
export TRAININGMANAGER_DATABASE="DataSource=localhost;Database=$database;User=SYSDBA;Password=$ISC_PASSWORD"
